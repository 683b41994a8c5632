/*
 * When clicked with no popup open, opens the GUIOptions menu found on "MenuOptions". Its show
 * method is a coroutine, so it is started on the options component itself and runs for as long as
 * that component does.
 */
using UnityEngine;

[System.Serializable]
public class StartOptionButton : MonoBehaviour
{
  private GUIOptions theOptionsComp;

  public virtual void  Start()
  {
    GameObject menu = GameObject.Find("MenuOptions");
    theOptionsComp = (GUIOptions) menu.GetComponent(typeof(GUIOptions));
  }

  public virtual void  OnMouseDown()
  {
    if (!ApplicationModel.POPUP_MODE)
      theOptionsComp.StartCoroutine(theOptionsComp.show(true));
  }
}
