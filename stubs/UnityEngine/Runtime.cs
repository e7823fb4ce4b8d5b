// Stand-in for the engine's run-time services the game calls: time, screen, input, physics
// raycasts, scenes, preferences, resources, logging, web requests, yield instructions and the
// on-screen keyboard. Time is simulated (Engine.Step advances it); input comes from the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using EngineStandIn;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }
    public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1 }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 in this stub, where Unity reports the device's actual screen size.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always 4096 here, where Unity reports the device's system memory in megabytes.
        /// </summary>
        public static int systemMemorySize { get { return 4096; } }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit;
    }

    /// <summary>The pointer and the back key, as the host's taps set them for the current frame.</summary>
    public static class Input
    {
        internal static bool down, held, up, backUp;
        /// <summary>
        /// Always the screen centre in this stub, unlike Unity, which reports where the pointer is.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0); } }
        public static int touchCount { get { return held ? 1 : 0; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Escape && backUp; }
    }

    public static class Physics
    {
        /// <summary>Hits the object the host is tapping, while it is active and its collider is enabled.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
        {
            // The ray and the distance are ignored here: unlike Unity, which casts into the scene,
            // this stub hits only the object the host names as tapped.
            hit = new RaycastHit();
            if (Engine.Pointer == null) return false;
            var g = GameObject.Find(Engine.Pointer);
            if (g == null) return false;
            var c = g.GetComponent<Collider>();
            if (!c.enabled) return false;
            hit.collider = c;
            return true;
        }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal Coroutine() { }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal int readyAtFrame;
        public bool isDone { get { return Engine.Frame >= readyAtFrame; } }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return isDone ? loaded : null; } }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static int targetFrameRate;

        public static void LoadLevel(string name) { Engine.Scenes.Load(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.Scenes.Load(name); }
        /// <summary>
        /// Only logs the address in this stub; Unity opens it on the device.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("open url: " + url); }

        public static void Quit()
        {
            Debug.Log("application quit");
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Screen.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Screen.Log("warning: " + message); }
        public static void LogError(object message) { Engine.Screen.Error(message == null ? "Null" : message.ToString()); }
    }

    /// <summary>Typed preferences kept in the file the PLAYERPREFS_FILE setting names (prefs.json in the
    /// working folder by default); they are read on first use and written by Save and on quit.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static Dictionary<string, object> All
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                string path = FilePath;
                if (File.Exists(path))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(path));
                    foreach (var p in doc.RootElement.EnumerateObject())
                    {
                        string kind = p.Value[0].GetString();
                        var v = p.Value[1];
                        values[p.Name] = kind == "int" ? v.GetInt32() : kind == "float" ? v.GetSingle() : (object)v.GetString();
                    }
                }
                return values;
            }
        }

        internal static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "prefs.json"; } }

        /// <summary>Forgets what is in memory, so the next read comes from the file (a new run of the game).</summary>
        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return All.ContainsKey(key); }
        public static void SetInt(string key, int value) { All[key] = value; }
        public static void SetString(string key, string value) { All[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return All.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return All.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void DeleteKey(string key) { All.Remove(key); }
        public static void DeleteAll() { All.Clear(); }

        public static void Save()
        {
            var o = All.ToDictionary(p => p.Key, p => new object[] { p.Value is int ? "int" : p.Value is float ? "float" : "string", p.Value });
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(o));
        }
    }

    /// <summary>Data files from Resources/ next to the program (any extension), as text assets; prefabs the
    /// host registered; anything else (pictures, materials) is missing art and loads as null.</summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Engine.Prefabs.TryGetValue(path, out var prefab)) return prefab;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").FirstOrDefault();
            if (file == null) return null;
            return new TextAsset { name = Path.GetFileName(full), content = File.ReadAllText(file) };
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest { loaded = Load(path) as T, readyAtFrame = Engine.Frame + 1 };
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { readyAtFrame = Engine.Frame }; }
    }

    /// <summary>A real HTTP GET, through the proxy that the HTTP_PROXY setting names, as read at each request.</summary>
    public class WWW
    {
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }
        /// <summary>
        /// Always true here because the constructor fetches the page before it returns, while
        /// Unity's WWW downloads in the background and starts out not done.
        /// </summary>
        public bool isDone { get { return true; } }

        public WWW(string url)
        {
            string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY") ?? Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new System.Net.WebProxy(proxy) };
            try
            {
                using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
                using var response = client.GetAsync(url).GetAwaiter().GetResult();
                text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) error = ((int)response.StatusCode).ToString(CultureInfo.InvariantCulture) + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }
    }

    /// <summary>The phone's keyboard: the host's typed text arrives in the open keyboard, which then closes.</summary>
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard open;
        public static bool hideInput;
        public string text;
        public bool active;
        public bool wasCanceled;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline)
        {
            // The keyboard type, autocorrection and multiline arguments are ignored in this stub,
            // and no keyboard is shown, unlike Unity.
            Debug.Log("keyboard open: " + text);
            open = new TouchScreenKeyboard { text = text, active = true };
            return open;
        }
    }
}
