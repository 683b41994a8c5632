/*
 * Runs a level countdown through the timer component on the same object, which Start configures
 * and registers this script as the callback for. The label is drawn only after an
 * ON_PLAYER_ACCESS_LEVEL notification for a premium level restarts the timer. Grabbing a pinup
 * stops the timer and dispatches ON_PLAYER_COMPLETE_LEVEL, and running out dispatches ON_TIME_OUT.
 * Disabling the component pauses the timer and enabling it resumes.
 */
using UnityEngine;

[System.Serializable]
public class TimeCounter : MonoBehaviour
{
  public GUIStyle middleTextStyle;
  private int rightOffset = 415;
  private timer t;
  private bool show;

  public virtual void  OnDisable()
  {
    // OnEnable and OnDisable can run before Start assigns t, hence the null checks.
    if (t != null)
    t.isPaused = true;
  }

  public virtual void  OnEnable()
  {
    if (t != null)
    t.isPaused = false;
  }

  public virtual void  Start()
  {
    // For example, step 4 gives 150 - 20 = 130 seconds, and from step 21 on the floor of 45
    // applies.
    int duration = Mathf.Max(45, 150 - ApplicationModel.CURRENT_LEVEL_STEP * 5);
    t = (timer) GetComponent(typeof(timer));
    t.SetCountdownTime(duration);
    t.SetCallback(this);

    Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_GRAB_PINUP);
    Notif.getInstance().Add(this, ApplicationModel.ON_PLAYER_ACCESS_LEVEL);
  }

  public virtual void  OnPlayerGrabPinup(Notification n)
{
    t.StopTimer();
    show = false;
    Notif.getInstance().Dispatch(this, ApplicationModel.ON_PLAYER_COMPLETE_LEVEL);
  }

  public virtual void  OnPlayerAccessLevel(Notification n)
  {
    var levelData = n.data as int[];
    // Index 3 of the level data flags a premium level; for any other value the timer and label
    // stay as they are.
    var premiumLevel = levelData[3] == 1;

    if (premiumLevel == true)
    {
      show = true;
      // For premium levels, step 3 gives 120 - 30 = 90 seconds, and from step 9 on the floor of 30
      // applies.
      int duration = Mathf.Max(30, 120 - ApplicationModel.CURRENT_LEVEL_STEP * 10);
      t.ResetTimer();
      t.SetCountdownTime(duration);
      t.StartTimer();
    }
  }

  public virtual void  OnGUI()
  {
    if (!show)
    {
      return;
    }

    GUI.Label(new Rect(Screen.width * 0.5f - 100, 120, 200, 50), t.GetFormattedTime(1), middleTextStyle);
    if (t.doneCallback == true)
    {
      // show is cleared first, so ON_TIME_OUT is dispatched only once per countdown.
      show = false;
      Notif.getInstance().Dispatch(this, ApplicationModel.ON_TIME_OUT);
    }
  }
}
