/*
 * A slow-motion button that is drawn and responds only while PLAYER_BULLET_REMAINING is at least
 * one. Each press outside popups and bullet mode spends one charge and dispatches ON_CLICK_SLOW
 * with true. A label beside the texture shows the remaining count.
 */
using UnityEngine;

[RequireComponent(typeof(GUITexture))]
[System.Serializable]
public class SlowDownButton : MonoBehaviour
{
  public Texture2D texture;
  public GUIStyle customStyle;

  private bool isSlowing;
  private Rect guiRect;
  private Finger finger;
  private int count = 2;

  public virtual void  Start()
  {
    transform.position = Vector2.zero;
    finger = new Finger();
    guiRect = new Rect(20, Screen.height - 340, texture.width, texture.height);
  }

  public virtual void  OnGUI()
  {
    if (ApplicationModel.PLAYER_BULLET_REMAINING < 1) {return;}

    Rect rect = guiRect;
    // guiRect.y is measured from the bottom, so the drawn y is flipped: with guiRect.y =
    // Screen.height - 340, the texture is drawn at y = 340 - texture.height.
    rect.y = Screen.height - guiRect.y - texture.height;

    GUI.DrawTexture(rect, texture);

    rect.x += 55;
    rect.y += 40;
    GUI.Label(rect, "x" + ApplicationModel.PLAYER_BULLET_REMAINING, customStyle);
  }

  public virtual void  Update()
  {
    if (ApplicationModel.PLAYER_BULLET_REMAINING < 1 || ApplicationModel.POPUP_MODE == true) {return;}

    finger.Update(guiRect);

    // While BULLET_MODE is set a press is ignored, and no charge is spent.
    if (finger.isDown && !ApplicationModel.BULLET_MODE)
    {
      isSlowing = true;
      ApplicationModel.PLAYER_BULLET_REMAINING--;
      Notif.getInstance().Dispatch(this, ApplicationModel.ON_CLICK_SLOW, isSlowing);
    }
  }
}
