// Stand-in for the Unity engine (UnityEngine): time, input, log, resources and the device statics.
using System;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Each frame lasts 0.02 s of real time, scaled by timeScale.</summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
        public static float timeScale = 1;
    }

    public struct Touch
    {
        public int tapCount;
    }

    public static class Input
    {
        internal static bool pressed;

        /// <summary>True during the frame in which the host pressed the screen.</summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Write(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Write("ERROR " + message); }

        public static void LogException(Exception exception)
        {
            Host.Write("EXCEPTION " + exception.GetType().Name + ": " + exception.Message);
        }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under this path, or null.</summary>
        public static Object Load(string path) { return Host.LoadResource(path); }

        public static void UnloadUnusedAssets() { }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    /// <summary>A portrait phone screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1080; } }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
    }
}
