using UnityEngine;

/// <summary>
/// The state of the touches on one screen area, read again on each Update. The area is in touch
/// coordinates (origin bottom-left).
/// </summary>
[System.Serializable]
public class Finger
{
    /// <summary>A touch began in the area this frame.</summary>
    public bool isDown;
    /// <summary>A touch is on the area (any phase but Ended or Canceled).</summary>
    public bool isHolding;
    /// <summary>A touch in the area ended or was cancelled this frame.</summary>
    public bool isUp;

    public virtual void Update(Rect r)
    {
        isDown = false;
        isHolding = false;
        isUp = false;
        foreach (Touch touch in Input.touches)
        {
            if (!r.Contains(touch.position))
                continue;
            if (touch.phase == TouchPhase.Began)
                isDown = true;
            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                isUp = true;
            else
                isHolding = true;
        }
    }
}
