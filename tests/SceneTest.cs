using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each starts on an empty scene of the engine stand-in, with the game's static
/// state as at launch, and builds the objects a scene would hold.
/// </summary>
public abstract class SceneTest
{
    static readonly Type[] statics = {
        typeof(ApplicationModel), typeof(PlayerStats), typeof(I18n), typeof(HighScore), typeof(MyJoystickModel), typeof(MyJoystick), typeof(LevelModel),
        typeof(TapjoyPlugin), typeof(EtceteraAndroid), typeof(EtceteraAndroidManager), typeof(IABAndroid), typeof(iTween),
    };

    static Dictionary<FieldInfo, object> launch;

    protected SceneTest()
    {
        Engine.Reset();
        Engine.SceneBuilder = null;
        PlayerPrefs.DeleteAll();
        if (launch == null)
        {
            launch = new Dictionary<FieldInfo, object>();
            foreach (Type t in statics)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsLiteral && !f.IsInitOnly) launch[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> f in launch) f.Key.SetValue(null, f.Value is Array a ? a.Clone() : f.Value);
    }

    /// <summary>A new object holding the component, as a scene would.</summary>
    protected static T Add<T>(string name = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        if (parent != null) go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    /// <summary>The HUD's health bar: a 200 px bar on a 400 px background.</summary>
    protected static HealthBar Bar()
    {
        HealthBar bar = Add<HealthBar>();
        bar.textureBackground = Tex(400, 100);
        bar.textureHealthBar = Tex(200, 20);
        return bar;
    }

    protected static Texture2D Tex(int w = 100, int h = 100) { return new Texture2D(w, h); }

    protected static void Frames(int n = 1) { for (int i = 0; i < n; i++) Engine.Frame(); }

    protected static GUI.Drawn Drawn(string text) { return Engine.Drawn.FirstOrDefault(d => d.text == text); }

    protected static bool Shows(string text) { return Drawn(text) != null; }

    /// <summary>Clicks the middle of what was drawn with this text, then runs the frame that takes it.</summary>
    protected static void ClickOn(string text)
    {
        GUI.Drawn d = Drawn(text);
        Assert.True(d != null, "not drawn: " + text);
        Engine.Click(d.rect.x + d.rect.width / 2, d.rect.y + d.rect.height / 2);
        Engine.Frame();
    }

    /// <summary>A tap at (x, y) in touch coordinates (origin bottom-left): a frame down, a frame up.</summary>
    protected static void Tap(float x, float y, int finger = 0)
    {
        Input.SetTouches(new Touch(finger, new Vector2(x, y), TouchPhase.Began));
        Engine.Frame();
        Input.SetTouches(new Touch(finger, new Vector2(x, y), TouchPhase.Ended));
        Engine.Frame();
    }
}
