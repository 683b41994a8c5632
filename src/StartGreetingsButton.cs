/*
 * When clicked with no popup open, shows the GUIGreetings component on the "MenuGreetings" object.
 * Start looks that object up by name, so it must exist when Start runs.
 */
using UnityEngine;

[System.Serializable]
public class StartGreetingsButton : MonoBehaviour
{
  private GUIGreetings comp;

  public virtual void  Start()
  {
    GameObject menu = GameObject.Find("MenuGreetings");
    comp = (GUIGreetings) menu.GetComponent(typeof(GUIGreetings));
  }

  public virtual void  OnMouseDown()
{
    if (!ApplicationModel.POPUP_MODE)
    comp.show(true);
  }
}
