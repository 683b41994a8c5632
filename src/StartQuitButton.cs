/*
 * Dispatches ON_CLICK_QUIT on click unless a popup is open; the log line prints either way.
 */
using UnityEngine;

[System.Serializable]
public class StartQuitButton : MonoBehaviour
{
  public virtual void  OnMouseDown()
  {
    print("on mouse down QUIT");
    if (!ApplicationModel.POPUP_MODE)
    Notif.getInstance().Dispatch(this, ApplicationModel.ON_CLICK_QUIT);
  }
}
