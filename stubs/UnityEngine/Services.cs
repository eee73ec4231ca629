// Stand-in for the engine's services (UnityEngine: Time, Screen, Input, Application, PlayerPrefs,
// Debug, WWW, WaitForSeconds): their values are set by the host each frame through Engine.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime => Engine.FixedStep;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 800 by 480 in this stub, whereas Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width { get; } = 800;
        public static int height { get; } = 480;
    }

    public enum TouchPhase { Began, Moved, Ended }
    public enum KeyCode { Escape = 27 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        internal static Touch[] currentTouches = new Touch[0];
        internal static bool mouseHeld, mouseDown, mouseUp;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled = true;
        public static Touch[] touches => multiTouchEnabled ? currentTouches : currentTouches.Take(1).ToArray();
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only the left button (0) is ever reported, so other buttons always read false, unlike
        /// Unity, which tracks the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        public static int levelCount => Engine.scenes.Count;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName => loadedLevel >= 0 ? Engine.scenes[loadedLevel].Name : "";

        /// <summary>Happens at the end of the frame; a name not in the build is reported and nothing loads.</summary>
        public static void LoadLevel(string name)
        {
            int index = Engine.scenes.FindIndex(s => s.Name == name);
            if (index < 0) Engine.Report("error: Level '" + name + "' couldn't be loaded because it is not in the build");
            else Engine.pendingLevel = index;
        }

        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.scenes.Count) Engine.Report("error: Level " + index + " is not in the build");
            else Engine.pendingLevel = index;
        }

        /// <summary>
        /// The URL is only reported to the host and nothing is opened, whereas Unity opens it in
        /// the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Report("url: " + url);

        public static void Quit()
        {
            if (!Engine.quit) Engine.Report("quit");
            Engine.quit = true;
        }
    }

    /// <summary>Typed values kept in a file between runs.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        internal static string file;

        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static float GetFloat(string key) => values.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetString(string key, string value) => values[key] = value ?? "";
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void DeleteKey(string key) => values.Remove(key);

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is string ? "string" : p.Value is float ? "float" : "int")
                + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[1]] = parts[0] == "float" ? float.Parse(parts[2], CultureInfo.InvariantCulture)
                    : parts[0] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log?.Invoke(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>A real HTTP GET in the background, through the usual proxy settings.</summary>
    public sealed class WWW
    {
        readonly Task<string> request;

        public WWW(string url)
        {
            request = Task.Run(async () =>
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                try { return await client.GetStringAsync(url); }
                catch (Exception) { return ""; }
            });
        }

        /// <summary>The host's frames run faster than the clock, so a coroutine that waits on the
        /// request lets it finish within the frame.</summary>
        internal bool Finish() => request.Wait(TimeSpan.FromSeconds(10)) || true;
        /// <summary>The body, "" when the request failed.</summary>
        public string text => request.Result;
    }
}
