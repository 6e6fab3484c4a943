// Stand-in for the game engine's API: input that the host sets before a frame. The one-frame flags
// (a key or button that went down or up) clear after the frame. Own code written from the scripts'
// calls; see ../shared/engine.md and README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Comma = 44,
        Minus = 45,
        Period = 46,
        Slash = 47,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        Alpha4 = 52,
        Alpha5 = 53,
        Alpha6 = 54,
        Alpha7 = 55,
        Alpha8 = 56,
        Alpha9 = 57,
        Semicolon = 59,
        Equals = 61,
        LeftBracket = 91,
        Backslash = 92,
        RightBracket = 93,
        BackQuote = 96,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3];
        static readonly bool[] buttonsDown = new bool[3];
        static readonly bool[] buttonsUp = new bool[3];
        static Vector3 lastMousePosition;

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches { get; set; } = new Touch[0];

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static void PressKey(KeyCode key)
        {
            held.Add(key);
            // A key pressed again while still held reports GetKeyDown once more here. Unity
            // reports it only when the key goes from up to down.
            down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            held.Remove(key);
        }

        public static void PressMouseButton(int button)
        {
            buttons[button] = true;
            buttonsDown[button] = true;
        }

        public static void ReleaseMouseButton(int button)
        {
            buttons[button] = false;
            buttonsUp[button] = true;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return buttonsDown[button];
        }

        public static bool GetMouseButton(int button)
        {
            return buttons[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return buttonsUp[button];
        }

        // "Mouse Y" is the mouse's vertical movement in pixels since the last frame.
        public static float GetAxis(string axisName)
        {
            if (axisName != "Mouse Y")
            {
                throw new ArgumentException("Input axis " + axisName + " is not set up");
            }
            // Unity multiplies this movement by the axis's sensitivity setting; here the raw
            // difference is returned.
            return mousePosition.y - lastMousePosition.y;
        }

        internal static void EndFrame()
        {
            down.Clear();
            Array.Clear(buttonsDown);
            Array.Clear(buttonsUp);
            lastMousePosition = mousePosition;
        }

        internal static void Reset()
        {
            held.Clear();
            Array.Clear(buttons);
            EndFrame();
            mousePosition = new Vector3();
            lastMousePosition = mousePosition;
            touches = new Touch[0];
        }
    }
}
