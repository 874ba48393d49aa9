// A plain stand-in for the Unity engine's input and time, which can't be had here: the host says
// which keys are held each frame and sets the step of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Space,
        Return,
        Escape,
        A,
        B,
        D,
        E,
        Q,
        LeftArrow,
        RightArrow
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> last = new HashSet<KeyCode>();

        internal static void Hold(KeyCode[] keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !last.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return !held.Contains(key) && last.Contains(key);
        }

        // The lower-case names: "space", "return", "a", "b".
        public static bool GetKeyDown(string name)
        {
            return GetKeyDown(Enum.Parse<KeyCode>(name, true));
        }

        // The one axis the scripts read, "Horizontal": A or LeftArrow -1, D or RightArrow 1.
        public static float GetAxis(string axisName)
        {
            float axis = 0;
            if (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow))
            {
                axis -= 1;
            }
            if (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow))
            {
                axis += 1;
            }
            return axis;
        }
    }

    public static class Time
    {
        // The fixed step of each frame, set by the host.
        public static float deltaTime { get; set; } = 1 / 60f;
    }
}
