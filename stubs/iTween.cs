// Stand-in for the iTween tweening asset: ValueTo tweens a number from "from" to "to" over "time"
// seconds with the named ease, sending each frame's value to the target's "onupdate" method by
// message and ending on "to"; Hash builds the argument table; Stop ends a target's tweens. It also
// holds the game's own SOUND_PITCH, the pitch every sound takes.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>The game's own setting: the pitch every sound takes.</summary>
    public static float SOUND_PITCH = 1f;

    public enum EaseType { linear, easeOutCubic, easeInOutCubic, easeInBack, easeInOutBack, easeInOutExpo }

    float from, to, duration = 1f, elapsed;
    EaseType ease = EaseType.linear;
    string onUpdate;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        foreach (DictionaryEntry arg in args)
            switch (arg.Key.ToString().ToLowerInvariant())
            {
                case "from": tween.from = Convert.ToSingle(arg.Value); break;
                case "to": tween.to = Convert.ToSingle(arg.Value); break;
                case "time": tween.duration = Convert.ToSingle(arg.Value); break;
                case "easetype": tween.ease = (EaseType)Enum.Parse(typeof(EaseType), arg.Value.ToString()); break;
                case "onupdate": tween.onUpdate = (string)arg.Value; break;
            }
    }

    public static void Stop(GameObject target)
    {
        foreach (Component tween in target.GetComponents(typeof(iTween))) Destroy(tween);
    }

    public void Update()
    {
        elapsed += Time.deltaTime;
        float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
        gameObject.SendMessage(onUpdate, t >= 1f ? to : from + (to - from) * Ease(t), SendMessageOptions.DontRequireReceiver);
        if (t >= 1f) Destroy(this);
    }

    float Ease(float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        float u = t * 2f;
        switch (ease)
        {
            case EaseType.easeOutCubic: return (t - 1) * (t - 1) * (t - 1) + 1;
            case EaseType.easeInOutCubic: return u < 1 ? u * u * u / 2 : ((u - 2) * (u - 2) * (u - 2) + 2) / 2;
            case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
            case EaseType.easeInOutBack: return u < 1 ? u * u * ((s2 + 1) * u - s2) / 2 : ((u - 2) * (u - 2) * ((s2 + 1) * (u - 2) + s2) + 2) / 2;
            case EaseType.easeInOutExpo: return u < 1 ? Mathf.Pow(2, 10 * (u - 1)) / 2 : (2 - Mathf.Pow(2, -10 * (u - 1))) / 2;
            default: return t;
        }
    }
}
