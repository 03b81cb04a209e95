// Stand-in for the Unity engine (not Unity's code): input and screen size, set by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>The host sets these fields; scroll and released last one step.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;
        public static readonly bool[] held = new bool[3];
        public static readonly bool[] released = new bool[3];
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonUp(int button) => released[button];
        public static bool GetKey(KeyCode key) => keys.Contains(key);

        internal static void EndStep()
        {
            mouseScrollDelta = default;
            Array.Clear(released);
        }
    }
}
