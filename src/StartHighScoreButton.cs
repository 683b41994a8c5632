/*
 * When clicked with no popup open, shows the GUIUserScores popup on the "MenuUserHighScore"
 * object. Start looks that object up by name, so it must exist in the scene by then.
 */
using UnityEngine;

[System.Serializable]
public class StartHighScoreButton : MonoBehaviour
{
  private GUIUserScores comp;

  public virtual void  Start()
  {
    GameObject menu = GameObject.Find("MenuUserHighScore");
    comp = (GUIUserScores) menu.GetComponent(typeof(GUIUserScores));
  }

  public virtual void  OnMouseDown()
{
    if (!ApplicationModel.POPUP_MODE)
    comp.show(true);
  }
}
