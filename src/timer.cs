using UnityEngine;

/// <summary>
/// A countdown. It counts only while started and neither it nor the game is paused; doneCallback
/// turns true when it runs out.
/// </summary>
[System.Serializable]
public class timer : MonoBehaviour
{
    public bool isPaused = false;
    public bool doneCallback = false;

    private float countdownTime;
    private float timeLeft;
    private bool running = false;
    private MonoBehaviour owner;

    public virtual void SetCountdownTime(float seconds)
    {
        countdownTime = seconds;
        timeLeft = seconds;
    }

    public virtual void SetCallback(MonoBehaviour callbackOwner)
    {
        owner = callbackOwner;
    }

    public virtual void StartTimer()
    {
        running = true;
    }

    public virtual void StopTimer()
    {
        running = false;
    }

    /// <summary>
    /// Stops the countdown and puts it back to its full time.
    /// </summary>
    public virtual void ResetTimer()
    {
        running = false;
        doneCallback = false;
        timeLeft = countdownTime;
    }

    public virtual void Update()
    {
        if (!running || isPaused || ApplicationModel.IS_PAUSED)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0)
        {
            timeLeft = 0;
            running = false;
            doneCallback = true;
        }
    }

    /// <summary>
    /// The time left, rounded up to the second: mode 1 gives minutes and seconds ("1:05"), any
    /// other mode the seconds ("65").
    /// </summary>
    public virtual string GetFormattedTime(int mode)
    {
        int seconds = (int)System.Math.Ceiling(timeLeft);
        if (mode == 1)
            return (seconds / 60) + ":" + (seconds % 60).ToString("00");
        return seconds.ToString();
    }
}
