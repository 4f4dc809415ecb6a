// Stand-in for Unity's UnityEngine static services: Application, Debug, Input, KeyCode, Time and the
// script attributes (the engine is not rebuilt; the host sets the input).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer,
        OSXPlayer,
        LinuxPlayer,
        WindowsEditor,
        OSXEditor,
        LinuxEditor,
        Android,
        IPhonePlayer,
        PS4,
        XboxOne,
        Switch,
        WebGLPlayer
    }

    public static class Application
    {
        public static bool isEditor => false;
        // this build has not been altered after it was made
        public static bool genuine => true;
        public static bool isPlaying => true;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

        // GAME_SAVE_DIR, else save/ in the working folder; created when read.
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }

        public static void Quit()
        {
            Console.Out.WriteLine("Application.Quit");
            Engine.Quit();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("WARNING: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("ERROR: " + message); }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime => timeScale / 60f;
        public static float time => (float)Engine.now;
    }

    // A 1920x1080 screen, the size the game's UI is laid out for.
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    // Keys and buttons are down for one frame, as the host sets them through Engine.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        PageUp = 280,
        PageDown = 281,
        RightShift = 303,
        LeftShift = 304,
        RightControl = 305,
        LeftControl = 306
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
