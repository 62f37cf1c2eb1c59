// Stand-in for Unity's static services: Time, Input, Random, Debug, PlayerPrefs, Resources, Application, Screen, WWW.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time, deltaTime, unscaledDeltaTime, timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0; timeScale = 1; }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is the whole scaled step with no ceiling, so one long step advances time
            // by all of it. Unity caps deltaTime at Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsUp = new HashSet<int>();
        static readonly HashSet<int> buttonsHeld = new HashSet<int>();
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

        // The host's side: what the player does this frame.
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void PressMouseButton(int button) { buttonsHeld.Add(button); }
        public static void ReleaseMouseButton(int button) { buttonsHeld.Remove(button); buttonsUp.Add(button); }
        internal static void EndFrame() { keysDown.Clear(); buttonsUp.Clear(); }
        internal static void Reset() { EndFrame(); buttonsHeld.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static int seed { set { rng = new System.Random(value); } }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public static class Debug
    {
        public static readonly List<Exception> exceptions = new List<Exception>();
        /// <summary>The game's log is not kept; what it throws is, and goes to standard error.</summary>
        public static void Log(object message) { }
        public static void LogException(Exception e) { exceptions.Add(e); Console.Error.WriteLine(e); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> prefs;
        static readonly JsonSerializerOptions fileOptions = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static string PrefsFile { get { return Environment.GetEnvironmentVariable("GAME_PREFS"); } }

        static Dictionary<string, JsonElement> Prefs
        {
            get
            {
                if (prefs == null)
                    prefs = !string.IsNullOrEmpty(PrefsFile) && System.IO.File.Exists(PrefsFile)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(PrefsFile))
                        : new Dictionary<string, JsonElement>();
                return prefs;
            }
        }

        static void Set(string key, object value)
        {
            Prefs[key ?? ""] = JsonSerializer.SerializeToElement(value); // the engine passes a null key on as an empty one
            if (!string.IsNullOrEmpty(PrefsFile)) System.IO.File.WriteAllText(PrefsFile, JsonSerializer.Serialize(prefs, fileOptions));
        }

        public static int GetInt(string key, int defaultValue)
        {
            JsonElement e;
            return Prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        }
        public static string GetString(string key, string defaultValue)
        {
            JsonElement e;
            return Prefs.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        internal static void Reset() { prefs = null; }
    }

    public static class Resources
    {
        // The folder that holds the game's Resources (copied beside the build).
        static readonly string root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> files = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (Engine.assets.TryGetValue(path, out asset)) return asset;
            if (files.TryGetValue(path, out asset)) return asset;
            string file = Path.Combine(root, path);
            if (System.IO.File.Exists(file + ".png")) asset = new Texture2D { name = path };
            else if (System.IO.File.Exists(file + ".json")) asset = new TextAsset(System.IO.File.ReadAllText(file + ".json")) { name = path };
            else if (System.IO.File.Exists(file + ".txt")) asset = new TextAsset(System.IO.File.ReadAllText(file + ".txt")) { name = path };
            return files[path] = asset;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public enum RuntimePlatform { Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// This is always Android here, unlike Unity, which reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate = 60;
        public static bool quitRequested;
        public static int loadedLevel { get { return Engine.SceneIndex(Engine.sceneName); } }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
        public static void LoadLevel(int index) { Engine.RequestLoad(Engine.SceneAt(index)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoad(name); }
        /// <summary>
        /// This only sets a flag for the host to read. Unity's Quit ends the player, and it is
        /// ignored in the Editor.
        /// </summary>
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable defaults. In Unity, Screen.width and Screen.height are
        /// read-only and report the actual display.
        /// </summary>
        public static int width = 640, height = 1136;
    }

    public static class SystemInfo
    {
        public static int graphicsMemorySize = 1024;
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public override string ToString() { return text; }
    }

    /// <summary>A web request; it runs at once (off the frame loop), and is done from the next frame, as a real one is never done when made.</summary>
    public class WWW
    {
        static readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(5) };
        public string text = "";
        readonly int madeAt = Engine.frame;
        public bool isDone { get { return Engine.frame > madeAt; } }

        public WWW(string url)
        {
            try { text = client.GetStringAsync(url).GetAwaiter().GetResult(); }
            catch (Exception) { } // a failed request answers no text, as in Unity
        }

        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}
