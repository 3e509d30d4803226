// Stand-in for the Unity engine's input: touches and keys that the host feeds through Engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Escape,
        Mouse0
    }

    public enum TouchPhase
    {
        Began,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Touches last one frame. A key is down on the frame after it is pressed and held until it is
    /// released.
    /// </summary>
    public static class Input
    {
        internal static readonly List<Touch> next = new List<Touch>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static Touch[] touches { get; private set; } = new Touch[0];

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        internal static void Next()
        {
            touches = next.ToArray();
            next.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            touches = new Touch[0];
            down.Clear();
        }
    }
}
