// Stand-in for the iTween tweening asset: ValueTo tweens a number from "from" to "to" over "time"
// seconds with a named ease, sending each frame's value to the target's "onupdate" method by
// message and ending exactly on "to"; Hash builds the argument table; Stop ends a target's tweens.
// It also holds the game's own SOUND_PITCH, the pitch every sound takes.

using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>The game's own setting: the pitch every sound takes.</summary>
    public static float SOUND_PITCH = 1f;

    /// <summary>The eases this stand-in knows (Robert Penner's equations).</summary>
    public enum EaseType
    {
        linear,
        easeInCubic,
        easeOutCubic,
        easeInOutCubic,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInExpo,
        easeOutExpo,
        easeInOutExpo
    }

    // The ease used when the arguments name none, as in iTween.
    private const EaseType DefaultEase = EaseType.easeOutExpo;
    // The duration used when the arguments give none, as in iTween.
    private const float DefaultTime = 1f;

    private float from;
    private float to;
    private float duration;
    private float delayLeft;
    private float elapsed;
    private EaseType easeType;
    private string onUpdate;
    private bool stopped;

    /// <summary>Builds an argument table from alternating keys and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args == null)
        {
            return new Hashtable();
        }
        if (args.Length % 2 != 0)
        {
            throw new ArgumentException("iTween.Hash needs key/value pairs, got an odd number of arguments.");
        }
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Starts a tween on the target: keys (any case) "from", "to" (numbers), "time" (seconds),
    /// "delay" (seconds), "easetype" (an EaseType or its name), "onupdate" (the method name that
    /// receives each value).
    /// </summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        if (target == null)
        {
            throw new ArgumentNullException("target");
        }
        if (args == null)
        {
            throw new ArgumentNullException("args");
        }
        object fromArg = Lookup(args, "from");
        object toArg = Lookup(args, "to");
        if (fromArg == null || toArg == null)
        {
            throw new ArgumentException("iTween.ValueTo needs both \"from\" and \"to\".");
        }
        object timeArg = Lookup(args, "time");
        object delayArg = Lookup(args, "delay");

        iTween tween = (iTween)target.AddComponent(typeof(iTween));
        tween.from = ToFloat(fromArg);
        tween.to = ToFloat(toArg);
        tween.duration = timeArg == null ? DefaultTime : Math.Max(0f, ToFloat(timeArg));
        tween.delayLeft = delayArg == null ? 0f : Math.Max(0f, ToFloat(delayArg));
        tween.easeType = ToEase(Lookup(args, "easetype"));
        tween.onUpdate = Lookup(args, "onupdate") as string;
        tween.elapsed = 0f;
    }

    /// <summary>Ends every tween running on the target; their callbacks are not called again.</summary>
    public static void Stop(GameObject target)
    {
        if (target == null)
        {
            return;
        }
        foreach (Component component in target.GetComponents(typeof(iTween)))
        {
            iTween tween = (iTween)component;
            if (!tween.stopped)
            {
                tween.stopped = true;
                Destroy(tween);
            }
        }
    }

    // Advances the tween by the frame time and sends the eased value; the last step sends "to"
    // exactly and removes the tween.
    public void Update()
    {
        if (stopped)
        {
            return;
        }
        float step = Time.deltaTime;
        if (delayLeft > 0f)
        {
            delayLeft -= step;
            if (delayLeft > 0f)
            {
                return;
            }
            step = -delayLeft;
            delayLeft = 0f;
        }
        elapsed += step;
        if (elapsed >= duration)
        {
            stopped = true;
            Send(to);
            Destroy(this);
            return;
        }
        Send(Ease(easeType, from, to, elapsed / duration));
    }

    private void Send(float value)
    {
        if (!string.IsNullOrEmpty(onUpdate))
        {
            gameObject.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The value at fraction t (0..1) of the way from start to end.
    private static float Ease(EaseType ease, float start, float end, float t)
    {
        float change = end - start;
        switch (ease)
        {
            case EaseType.linear:
                return start + change * t;

            case EaseType.easeInCubic:
                return start + change * t * t * t;
            case EaseType.easeOutCubic:
            {
                float u = t - 1f;
                return start + change * (u * u * u + 1f);
            }
            case EaseType.easeInOutCubic:
            {
                float u = t * 2f;
                if (u < 1f)
                {
                    return start + change / 2f * u * u * u;
                }
                u -= 2f;
                return start + change / 2f * (u * u * u + 2f);
            }

            case EaseType.easeInBack:
            {
                const float s = 1.70158f;
                return start + change * t * t * ((s + 1f) * t - s);
            }
            case EaseType.easeOutBack:
            {
                const float s = 1.70158f;
                float u = t - 1f;
                return start + change * (u * u * ((s + 1f) * u + s) + 1f);
            }
            case EaseType.easeInOutBack:
            {
                const float s = 1.70158f * 1.525f;
                float u = t * 2f;
                if (u < 1f)
                {
                    return start + change / 2f * (u * u * ((s + 1f) * u - s));
                }
                u -= 2f;
                return start + change / 2f * (u * u * ((s + 1f) * u + s) + 2f);
            }

            case EaseType.easeInExpo:
                return t <= 0f ? start : start + change * (float)Math.Pow(2.0, 10.0 * (t - 1.0));
            case EaseType.easeOutExpo:
                return t >= 1f ? end : start + change * (float)(1.0 - Math.Pow(2.0, -10.0 * t));
            case EaseType.easeInOutExpo:
            {
                if (t <= 0f)
                {
                    return start;
                }
                if (t >= 1f)
                {
                    return end;
                }
                double u = t * 2.0;
                if (u < 1.0)
                {
                    return start + change / 2f * (float)Math.Pow(2.0, 10.0 * (u - 1.0));
                }
                return start + change / 2f * (float)(2.0 - Math.Pow(2.0, -10.0 * (u - 1.0)));
            }

            default:
                return start + change * t;
        }
    }

    // The value of a key, whatever the case it was written in (null when absent).
    private static object Lookup(Hashtable args, string key)
    {
        foreach (DictionaryEntry entry in args)
        {
            string name = entry.Key as string;
            if (name != null && string.Equals(name, key, StringComparison.OrdinalIgnoreCase))
            {
                return entry.Value;
            }
        }
        return null;
    }

    private static float ToFloat(object value)
    {
        return Convert.ToSingle(value, CultureInfo.InvariantCulture);
    }

    private static EaseType ToEase(object value)
    {
        if (value == null)
        {
            return DefaultEase;
        }
        if (value is EaseType)
        {
            return (EaseType)value;
        }
        string name = value as string;
        EaseType parsed;
        if (name != null && Enum.TryParse(name, true, out parsed) && Enum.IsDefined(typeof(EaseType), parsed))
        {
            return parsed;
        }
        Debug.Log("iTween: unknown ease type \"" + value + "\", using " + DefaultEase + ".");
        return DefaultEase;
    }
}
