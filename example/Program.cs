using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The host: starts the score server, loads the menu scene and runs the frames, taking one input
/// line at a time (see README.md, "Start"); after each line it prints what the GUI drew and what
/// the game logged.
/// </summary>
public static class Program
{
    const string Usage = "click X Y | touch X Y | hold X Y SECONDS | key NAME | type TEXT | wait SECONDS | alert LABEL | quit";
    static readonly string[] logged = { "LoadLevel", "Quit", "OpenURL", "Alert", "Toast", "Review", "Tapjoy", "HighScore" };
    static int seen;

    public static void Main()
    {
        using (ScoreServer server = ScoreServer.Start())
        {
            HighScore.url = server.Url;
            Console.WriteLine("Score server at " + server.Url);
            Console.WriteLine(Usage);
            Engine.SceneBuilder = Scenes.Build;
            Application.LoadLevel("sceneMenu");
            Show();
            string line;
            while (!Application.isQuit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!Do(line.Trim())) break;
                Show();
            }
        }
    }

    /// <summary>Sets the input that the next frame takes; false on quit.</summary>
    static bool Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = w.Length == 0 ? "" : line.Substring(w[0].Length).Trim();
        try
        {
            switch (w.Length == 0 ? "" : w[0])
            {
                case "": break;
                case "click": Engine.Click(F(w[1]), F(w[2])); break;
                case "touch": Press(F(w[1]), F(w[2]), 0); break;
                case "hold": Press(F(w[1]), F(w[2]), F(w[3])); break;
                case "key":
                    if (rest != "Fire1") Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    else { Input.SetButton("Fire1", true); Frame(); Input.SetButton("Fire1", false); }
                    break;
                case "type": Engine.TypeText(rest); break;
                case "wait": Engine.Run(F(w[1])); break;
                case "alert": EtceteraAndroid.answerAlert(rest); break;
                case "quit": return false;
                default: Console.WriteLine(Usage); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
        {
            Console.WriteLine(Usage);
        }
        return true;
    }

    /// <summary>A touch (touch coordinates, origin bottom-left): a Began frame, held frames, then Ended.</summary>
    static void Press(float x, float y, float seconds)
    {
        Vector2 at = new Vector2(x, y);
        Input.SetTouches(new Touch(0, at, TouchPhase.Began));
        for (float t = 0; t < seconds - 1e-4f; t += 0.02f)
        {
            Frame();
            Input.SetTouches(new Touch(0, at, TouchPhase.Stationary));
        }
        Frame();
        Input.SetTouches(new Touch(0, at, TouchPhase.Ended));
    }

    /// <summary>One frame, paced like a game's so that the score server's answers arrive.</summary>
    static void Frame()
    {
        Engine.Frame(0.02f);
        Thread.Sleep(20);
    }

    /// <summary>Runs a few frames, then prints the last one's GUI and the log lines since the last call.</summary>
    static void Show()
    {
        for (int i = 0; i < 5 && !Application.isQuit; i++) Frame();
        foreach (GUI.Drawn d in Engine.Drawn.Where(d => d.kind == "Button" || d.kind == "TextField" || !string.IsNullOrEmpty(d.text)))
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0} {1:0},{2:0} {3:0}x{4:0} {5}",
                d.kind, d.rect.x, d.rect.y, d.rect.width, d.rect.height, (d.text ?? "").Replace("\n", " / ").Replace("\t", " ")));
        for (; seen < Engine.Log.Count; seen++)
            if (logged.Any(p => Engine.Log[seen].StartsWith(p)))
                Console.WriteLine("  log: " + Engine.Log[seen]);
    }

    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
}
