// Stands in for the Unity engine's Input and Screen: touches and keys fed by Player (the typed commands).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    // Escape is the Android back key.
    public enum KeyCode { Escape }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        internal static Touch? touch;
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        internal static void SetTouch(Vector2 pos, TouchPhase phase)
        {
            touch = new Touch { position = pos, phase = phase };
        }
        internal static void BeginFrame()
        {
            up = down;
            down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
        }
        // A touch that began or moved rests until the next SetTouch; an ended one goes away.
        internal static void EndFrame()
        {
            if (!touch.HasValue) return;
            Touch t = touch.Value;
            if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) { touch = null; return; }
            t.phase = TouchPhase.Stationary;
            touch = t;
        }
        internal static void Clear() { touch = null; pressed.Clear(); down.Clear(); up.Clear(); }

        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        public static Touch GetTouch(int index)
        {
            if (index != 0 || !touch.HasValue) throw new System.ArgumentException("Index out of bounds.");
            return touch.Value;
        }

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get { return Player.ScreenWidth; } }
        public static int height { get { return Player.ScreenHeight; } }
    }
}
