// Stand-in for the Unity engine (UnityEngine): a plain replacement so the project's code runs on .NET.
using System.Collections.Generic;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }
    }

    // Host-fed (Engine.SetMousePosition/PressMouse/ReleaseMouse/ScrollWheel/TypeText/PressKey); edges, typed
    // text and key presses last one frame.
    public static class Input
    {
        internal const int Buttons = 8;
        internal static readonly bool[] Down = new bool[Buttons];
        internal static readonly bool[] Up = new bool[Buttons];
        internal static float Wheel;
        internal static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static string inputString { get; internal set; } = string.Empty;

        public static bool GetMouseButtonDown(int button) => button >= 0 && button < Buttons && Down[button];

        public static bool GetMouseButtonUp(int button) => button >= 0 && button < Buttons && Up[button];

        public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key);

        /// <summary>
        /// Every axis except the scroll wheel reads 0 in this stub, while Unity reads the
        /// configured axis and throws an ArgumentException for an axis name that is not set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName == "Mouse ScrollWheel" ? Wheel : 0f;
    }

    public static class Screen
    {
        public static int width => Engine.ScreenWidth;

        public static int height => Engine.ScreenHeight;
    }

    public static class Application
    {
        public static RuntimePlatform platform => Engine.Platform;

        public static string persistentDataPath
        {
            get
            {
                Directory.CreateDirectory(Engine.PersistentDataPath);
                return Engine.PersistentDataPath;
            }
        }
    }
}
