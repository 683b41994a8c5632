// Stand-in for the Unity 4 engine (UnityEngine): Input (touches, keys, buttons) and Screen-space
// touch data. A run sets the input for the next frame with the stand-in extras SetTouches,
// PressKey, SetKey and SetButton.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, LeftControl, LeftShift, Mouse0, Mouse1,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, LeftArrow, RightArrow
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
        /// <summary>Stand-in extra: a touch for Input.SetTouches.</summary>
        public Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            this.fingerId = fingerId; this.position = position; this.phase = phase;
            deltaPosition = Vector2.zero; deltaTime = 0.02f;
        }
    }

    public static class Input
    {
        static Touch[] pendingTouches = new Touch[0];
        static Touch[] frameTouches = new Touch[0];
        static readonly HashSet<string> pendingHeld = new HashSet<string>(), pendingPressed = new HashSet<string>();
        static HashSet<string> held = new HashSet<string>(), previous = new HashSet<string>();

        public static Touch[] touches { get { return (Touch[])frameTouches.Clone(); } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static Touch GetTouch(int index) { return frameTouches[index]; }

        public static bool GetKeyDown(KeyCode key) { return Down(key.ToString()); }
        public static bool GetKeyDown(string name) { return Down(KeyName(name)); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKey(string name) { return held.Contains(KeyName(name)); }
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonUp(string name) { return Up(name); }

        /// <summary>Stand-in extra: the touches of the next frame (one frame only).</summary>
        public static void SetTouches(params Touch[] next) { pendingTouches = next; }
        /// <summary>Stand-in extra: a key pressed and released in the next frame.</summary>
        public static void PressKey(KeyCode key) { pendingPressed.Add(key.ToString()); }
        /// <summary>Stand-in extra: a key held (or released) from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool down) { Set(key.ToString(), down); }
        /// <summary>Stand-in extra: a virtual button ("Fire1") held (or released) from the next frame on.</summary>
        public static void SetButton(string name, bool down) { Set(name, down); }

        static void Set(string name, bool down) { if (down) pendingHeld.Add(name); else pendingHeld.Remove(name); }
        static bool Down(string name) { return held.Contains(name) && !previous.Contains(name); }
        static bool Up(string name) { return previous.Contains(name) && !held.Contains(name); }
        static string KeyName(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0])) return "Alpha" + name;
            KeyCode k;
            return Enum.TryParse(name, true, out k) ? k.ToString() : name;
        }

        internal static void BeginFrame()
        {
            previous = held;
            held = new HashSet<string>(pendingHeld.Concat(pendingPressed));
            pendingPressed.Clear();
            frameTouches = pendingTouches;
            pendingTouches = new Touch[0];
        }
        internal static void EndFrame() { }
        internal static void Reset()
        {
            pendingTouches = frameTouches = new Touch[0];
            pendingHeld.Clear(); pendingPressed.Clear(); held.Clear(); previous.Clear();
        }
    }
}
