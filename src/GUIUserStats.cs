/*
 * Draws a stats bar with the player's total kills, headshots and points from PlayerStats, and a
 * rate button that opens the Android review prompt through EtceteraAndroid. Nothing is drawn while
 * POPUP_MODE is set, so an open popup hides the bar. It registers for the next-scene notification
 * and destroys its game object when that arrives.
 */
using UnityEngine;

[System.Serializable]
public class GUIUserStats : MonoBehaviour
{
  public Texture2D background;
  public GUIStyle textSkin;
  public GUISkin guiSkin;

  public virtual void  Start()
  {
    Notif.getInstance().Add(this, ApplicationModel.ON_LOAD_NEXT_SCENE);
  }

  public virtual void  OnLoadNextScene(Notification n)
{
    print("OnLoadNextScene");
    Destroy(gameObject);
  }

  public virtual void  OnGUI()
  {
    if (ApplicationModel.POPUP_MODE == true)
    {
      return;
    }

    GUI.DrawTexture(new Rect(0, 0, background.width, background.height), background);

    GUI.Label(new Rect(220, 35, 100, background.height), PlayerStats.instance.totalKills.ToString(), textSkin);
    GUI.Label(new Rect(660, 35, 100, background.height), PlayerStats.instance.totalHeadshots.ToString(), textSkin);
    GUI.Label(new Rect(990, 35, 100, background.height), PlayerStats.instance.getRealTotalPoints().ToString(), textSkin);


    // The skin is set after the labels because they pass textSkin explicitly; only the button uses
    // it.
    GUI.skin = guiSkin;

    if (GUI.Button(new Rect(1120, 20, 140, 40), I18n.Get("rateBt")))
     {
       // The earlier review-prompt state is reset before askForReviewNow shows the prompt.
       EtceteraAndroid.resetAskForReview();
       EtceteraAndroid.askForReviewNow(I18n.Get("rateTitle"), I18n.Get("rateDesc"), ApplicationModel.ANDROID_APP_ID, ApplicationModel.IS_AMAZON_STORE);
     }



  }
}
