// Stand-in for the Unity engine (UnityEngine), not the engine itself: input as the host sets it for a
// frame (it is cleared after each frame), and the screen.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        public static readonly List<Touch> touches = new List<Touch>();
        public static bool mouseDown;

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
            touches.Clear();
            mouseDown = false;
        }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode
    {
        A,
        D,
        Space
    }

    public enum FontStyle
    {
        Normal,
        Italic
    }

    public static class Screen
    {
        public static int width = 800;
    }
}
