// Stand-in for Unity's platform services: Application, Time, Debug, PlayerPrefs (kept in a file under
// persistentDataPath), Resources (text and data files from the build's Resources folder, blank
// placeholder objects for art), WWW (a real HTTP GET), scene loading and coroutine waits.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string saveFolder = Path.Combine(Path.GetTempPath(), "standin-save");

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.WindowsEditor;
        public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// Only stored: nothing here reads it, so the frame rate is not capped as Unity's setting
        /// would cap it.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

        public static string persistentDataPath
        {
            get { return saveFolder; }
            internal set
            {
                saveFolder = value;
                PlayerPrefs.Load();
            }
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Empty: the level is ignored, where Unity switches its quality settings.
        /// </summary>
        public static void SetQualityLevel(int index) { }
    }

    public static class Time
    {
        public static float deltaTime { get { return StandIn.DeltaTime; } }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }

    public static class Debug
    {
        public static readonly Logger logger = new Logger();

        public static void Log(object message)
        {
            if (logger.logEnabled) Console.WriteLine(message);
        }

        /// <summary>
        /// Errors print even with logger.logEnabled off, while in Unity turning it off silences
        /// errors too.
        /// </summary>
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    /// <summary>Kept in memory, written to PlayerPrefs.json in persistentDataPath on Save.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, string>();
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            // Every value is kept as a string, so a key set with SetString("k", "5") comes back as
            // 5 from GetInt, where Unity keeps the type and returns the default.
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) { Values[key] = value; }

        /// <summary>
        /// Only this call writes the file; Unity also saves PlayerPrefs when the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> art = new Dictionary<string, GameObject>();
        static readonly JsonSerializerOptions json = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>Art the project does not ship: a blank placeholder prefab, one per path.</summary>
        public static Object Load(string path)
        {
            // Never null here: any path gives a cached placeholder, made again if the old one was
            // destroyed, whereas Unity returns null for a path with nothing at it.
            if (!art.TryGetValue(path, out GameObject go) || go == null)
                art[path] = go = StandIn.Prefab(new GameObject(Path.GetFileName(path)));
            return go;
        }

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Application.dataPath, "Resources", path);
            if (typeof(T) == typeof(TextAsset))
                return System.IO.File.Exists(file + ".txt") ? (T)(Object)new TextAsset { name = path, text = System.IO.File.ReadAllText(file + ".txt") } : null;
            return System.IO.File.Exists(file + ".json") ? JsonSerializer.Deserialize<T>(System.IO.File.ReadAllText(file + ".json"), json) : null;
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> request;
        string body, failure;
        bool finished;

        public WWW(string url) { request = client.GetAsync(url); }

        public string text { get { Finish(); return body; } }
        public string error { get { Finish(); return failure; } }

        /// <summary>Waits for the answer, so a coroutine that yields on it resumes the next frame.</summary>
        internal void Finish()
        {
            if (finished) return;
            finished = true;
            try
            {
                HttpResponseMessage response = request.GetAwaiter().GetResult();
                body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                body = string.Empty;
                failure = e.GetBaseException().Message;
            }
        }
    }

    public class AsyncOperation
    {
        internal readonly string scene;
        internal AsyncOperation(string scene) { this.scene = scene; }
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName) { return StandIn.QueueLoad(sceneName, false); }

        /// <summary>Loads the scene at the end of this frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { StandIn.QueueLoad(sceneName, true); }
    }
}
