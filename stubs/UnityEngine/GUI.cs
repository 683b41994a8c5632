// Stand-in for the Unity 4 engine (UnityEngine): the immediate-mode GUI (GUI, GUISkin, GUIStyle,
// ScaleMode) and the GUI layer components (GUIText, GUITexture). Nothing is rendered: each frame
// the stand-in keeps what was drawn (kind, rectangle on the screen, text) in Engine.Drawn, and a
// click given with Engine.Click is answered by the control under it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Records each GUI call of a frame as a Drawn entry with its screen rectangle instead of
    /// rendering anything. A click from Engine.Click is taken by the first enabled control, in call
    /// order, whose rectangle and enclosing group clip both contain it.
    /// </summary>
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    [Serializable]
    public class GUIStyle
    {
        public string name = string.Empty;
        public Font font;
        public int fontSize;
        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public Font font;
        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle found = customStyles.FirstOrDefault(s => s.name == styleName);
            if (found == null) { found = new GUIStyle(styleName); customStyles = customStyles.Append(found).ToArray(); }
            return found;
        }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        /// <summary>Stand-in extra: one thing drawn in a frame, with its rectangle on the screen.</summary>
        public class Drawn
        {
            public string kind; public Rect rect; public string text;
            public override string ToString() { return kind + " " + rect + " " + text; }
        }

        internal static List<Drawn> drawn = new List<Drawn>();
        static List<Drawn> drawing = new List<Drawn>();
        internal static Vector2? click, focus;
        internal static string typed;
        static Vector2? frameClick;
        static readonly Stack<(Vector2 offset, Rect clip)> groups = new Stack<(Vector2, Rect)>();
        static Vector2 offset;
        static Rect clip;

        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;
        public static bool enabled = true;

        internal static void Reset() { drawn = new List<Drawn>(); drawing = new List<Drawn>(); click = focus = frameClick = null; typed = null; skin = null; }
        internal static void BeginFrame()
        {
            drawing = new List<Drawn>();
            frameClick = click; click = null;
            groups.Clear(); offset = Vector2.zero; clip = new Rect(0, 0, Screen.width, Screen.height);
        }
        internal static void EndFrame() { drawn = drawing; typed = null; }

        static Rect Record(string kind, Rect r, string text)
        {
            Rect screen = new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);
            drawing.Add(new Drawn { kind = kind, rect = screen, text = text });
            return screen;
        }
        static bool Hit(Rect screen, Vector2? point)
        {
            return point.HasValue && screen.Contains(point.Value) && clip.Contains(point.Value);
        }
        static bool Clicked(Rect screen)
        {
            if (!enabled || !Hit(screen, frameClick)) return false;
            frameClick = null;
            return true;
        }
        static void Push(Rect r, Vector2 scroll)
        {
            Rect screen = Record("Group", r, null);
            groups.Push((offset, clip));
            float x0 = Math.Max(clip.x, screen.x), y0 = Math.Max(clip.y, screen.y);
            clip = new Rect(x0, y0, Math.Max(0, Math.Min(clip.xMax, screen.xMax) - x0), Math.Max(0, Math.Min(clip.yMax, screen.yMax) - y0));
            offset = new Vector2(screen.x - scroll.x, screen.y - scroll.y);
        }
        static void Pop() { (offset, clip) = groups.Pop(); }

        public static void BeginGroup(Rect position) { Push(position, Vector2.zero); }
        public static void EndGroup() { Pop(); }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Push(position, scrollPosition);
            return scrollPosition;
        }
        public static void EndScrollView() { Pop(); }

        public static void Label(Rect position, string text) { Record("Label", position, text); }
        /// <summary>
        /// The style has no effect in this stub, whereas Unity draws the label with that style's
        /// font and layout.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text); }
        public static void Box(Rect position, string text) { Record("Box", position, text); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text); }
        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill, true); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            // The scale mode and alpha blending are ignored in this stub, whereas Unity uses them
            // to fit the image into the rectangle and blend it.
            Record("Texture", position, image == null ? null : image.name);
        }
        public static bool Button(Rect position, string text) { return Clicked(Record("Button", position, text)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
        public static string TextField(Rect position, string text) { return TextField(position, text, null); }
        public static string TextField(Rect position, string text, GUIStyle style)
        {
            Rect screen = Record("TextField", position, text);
            Clicked(screen);
            if (typed != null && Hit(screen, focus)) { text += typed; typed = null; drawing[drawing.Count - 1].text = text; }
            return text;
        }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Rect screen = Record("Slider", position, value.ToString("0.##"));
            Vector2? at = frameClick;
            if (Clicked(screen)) value = leftValue + (at.Value.x - screen.x) / screen.width * (rightValue - leftValue);
            drawing[drawing.Count - 1].text = value.ToString("0.##");
            return value;
        }
        public static bool Toggle(Rect position, bool value, string text) { return Toggle(position, value, text, null); }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Rect screen = Record("Toggle", position, text);
            if (Clicked(screen)) value = !value;
            drawing[drawing.Count - 1].text = (value ? "[x] " : "[ ] ") + text;
            return value;
        }
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text = string.Empty;
        public Vector2 pixelOffset;
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
        }
    }
}
