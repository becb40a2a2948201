// Stand-in for UnityEngine.Application, Debug, PlayerPrefs and Screen (Unity engine): platform set by the host, Quit recorded, console log, in-memory prefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16
    }

    public enum UserAuthorization { WebCam = 1, Microphone = 2 }

    public class AsyncOperation : YieldInstruction
    {
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; private set; } = RuntimePlatform.LinuxPlayer;
        public static int quitCount { get; private set; }
        public static bool hasQuit { get { return quitCount > 0; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        public static void SetPlatform(RuntimePlatform p) { platform = p; }
        public static void Quit()
        {
            // Quit only counts and prints here, whereas Unity ends the player.
            quitCount++;
            Console.WriteLine("quit");
        }
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode) { return new AsyncOperation(); }
        /// <summary>
        /// This always returns true here, whereas Unity reports whether the user granted that
        /// permission.
        /// </summary>
        public static bool HasUserAuthorization(UserAuthorization mode) { return true; }

        public static void Reset()
        {
            platform = RuntimePlatform.LinuxPlayer;
            quitCount = 0;
            Screen.SetResolution(1080, 1920, true);
        }
    }

    public static class Debug
    {
        static void Write(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        public static void Log(object message) { Write(message); }
        public static void LogError(object message) { Write(message); }
        public static void LogException(Exception e) { Write(e); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory, so nothing survives the process, unlike Unity, which saves
        /// PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }
}
