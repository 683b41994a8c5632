/*
 * Shows the GUILevelSelect popup assigned in the inspector on click unless a popup is open,
 * logging POPUP_MODE first.
 */
using UnityEngine;

[System.Serializable]
public class StartSurvivalButton : MonoBehaviour
{
  public GUILevelSelect popup;

  public virtual void  OnMouseDown()
  {
    print("ApplicationModel.POPUP_MODE " + ApplicationModel.POPUP_MODE);
    if (!ApplicationModel.POPUP_MODE)
    popup.show(true);
  }
}
