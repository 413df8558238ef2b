// Stand-in for the Unity engine: time, screen, application, input, log, PlayerPrefs, Resources and WWW.
// The host (see Host.cs) sets the screen, platform, language and input; WWW makes real HTTP requests
// with HttpClient, which honours the http_proxy variable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        /// <summary>
        /// fixedDeltaTime here is a fixed 0.02 with no setter. In Unity it can be set to change the
        /// physics step.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public static class Screen
    {
        /// <summary>
        /// Width and height can be set here and start at 1280 by 720. In Unity they are read-only
        /// and report the real window size.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        /// <summary>0 means unknown, as on devices that do not report it.</summary>
        public static float dpi { get; set; }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool lockCursor { get; set; }
    }

    public enum RuntimePlatform { WindowsEditor = 7, WindowsPlayer = 2, WindowsWebPlayer = 5, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum SystemLanguage { English = 10, Russian = 30 }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsPlayer;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string loadedLevelName { get; internal set; } = "main";
        internal static string levelToLoad;

        /// <summary>Loads the level at the end of the frame: the scene's objects go, then the host's scene builder runs.</summary>
        public static void LoadLevel(string name) { levelToLoad = name; }
        /// <summary>
        /// The URL is only recorded in Host.OpenedUrls and nothing is opened. Unity hands it to the
        /// system to open.
        /// </summary>
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }
        /// <summary>
        /// Quit only sets Host.QuitCalled and the process keeps running. Unity closes the player.
        /// </summary>
        public static void Quit() { Host.QuitCalled = true; }
    }

    public enum KeyCode { None = 0, Escape = 27, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, E = 101, O = 111, Q = 113, W = 119, LeftShift = 304 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    /// <summary>What the host set for this frame; the Down/Up calls compare it with the frame before.</summary>
    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
        internal static bool[] mouse = new bool[3], mouseBefore = new bool[3];
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Touch[] frameTouches = new Touch[0];
        internal static Vector3 mouse3;

        public static Vector3 mousePosition { get { return mouse3; } }
        public static Touch[] touches { get { return frameTouches.ToArray(); } }
        public static string inputString { get; internal set; } = string.Empty;
        public static Gyroscope gyro { get; } = new Gyroscope();

        public static bool GetKey(KeyCode k) { return keys.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return keys.Contains(k) && !keysBefore.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return !keys.Contains(k) && keysBefore.Contains(k); }
        public static bool GetMouseButton(int b) { return mouse[b]; }
        public static bool GetMouseButtonDown(int b) { return mouse[b] && !mouseBefore[b]; }
        public static bool GetMouseButtonUp(int b) { return !mouse[b] && mouseBefore[b]; }
        /// <summary>
        /// An axis name that was never set gives 0 in this stub. Unity throws an ArgumentException
        /// for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages are appended to Host.Log as text instead of going to the Unity console. The
        /// other forms only add a prefix, so tests can match whole entries such as "Error: ...".
        /// </summary>
        public static void Log(object message) { Host.Log.Add(message + string.Empty); }
        public static void LogWarning(object message) { Host.Log.Add("Warning: " + message); }
        public static void LogError(object message) { Host.Log.Add("Error: " + message); }
        public static void LogException(Exception e) { Host.Log.Add("Exception: " + e); }
        /// <summary>
        /// The body is empty, so nothing is drawn. Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    /// <summary>Kept in memory for the process (the host's Reset clears it).</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static T Get<T>(string key, T fallback) { return values.TryGetValue(key, out object v) && v is T t ? t : fallback; }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key) { return Get(key, 0); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    /// <summary>Reads the game's Resources folder (copied next to the game's assembly).</summary>
    public static class Resources
    {
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            string file = Path.Combine(Folder, path);
            string name = Path.GetFileName(path);
            if (File.Exists(file + ".png"))
            {
                Texture2D t = Texture2D.FromPng(File.ReadAllBytes(file + ".png"));
                if (t != null) t.name = name;
                return t;
            }
            foreach (string ext in new[] { ".xml", ".txt", ".bytes" })
                if (File.Exists(file + ext)) return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
            return null;
        }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        internal HttpContent Content() { return new FormUrlEncodedContent(fields); }
        internal string Encoded() { return string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? string.Empty))); }
    }

    /// <summary>A real HTTP request (GET, or a url-encoded POST of the form). error is null on success.</summary>
    public class WWW : IDisposable
    {
        readonly Task<byte[]> task;
        readonly System.Threading.CancellationTokenSource cancel = new System.Threading.CancellationTokenSource();
        string failure;
        public string url { get; }

        public WWW(string url) : this(url, null) { }

        /// <summary>Requests not yet answered; the host's Reset cancels them.</summary>
        internal static readonly List<WWW> pending = new List<WWW>();

        public WWW(string url, WWWForm form)
        {
            this.url = url;
            Host.Requests.Add(form == null ? "GET " + url : "POST " + url + " " + form.Encoded());
            lock (pending) pending.Add(this);
            task = Send(url, form, HttpClient.DefaultProxy);
        }

        async Task<byte[]> Send(string address, WWWForm form, System.Net.IWebProxy proxy)
        {
            try
            {
                using (HttpClient client = new HttpClient(new HttpClientHandler { Proxy = proxy }) { Timeout = TimeSpan.FromSeconds(30) })
                {
                    HttpResponseMessage r = form == null ? await client.GetAsync(address, cancel.Token) : await client.PostAsync(address, form.Content(), cancel.Token);
                    byte[] body = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) failure = (int)r.StatusCode + " " + r.ReasonPhrase;
                    return body;
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
                return new byte[0];
            }
            finally
            {
                lock (pending) pending.Remove(this);
            }
        }

        internal static void CancelAll()
        {
            lock (pending) foreach (WWW w in pending) w.cancel.Cancel();
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string error { get { return isDone ? failure : null; } }
        public byte[] bytes { get { return isDone ? task.Result : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        /// <summary>The picture in the body; a body that is no image gives an 8x8 texture, as Unity does.</summary>
        public Texture2D texture { get { return Texture2D.FromPng(bytes) ?? new Texture2D(8, 8); } }
        public void Dispose() { cancel.Cancel(); }
    }

    /// <summary>A device call; there is no Android device here, so it is never reached off Android.</summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { throw new NotSupportedException("No Android device: " + className); }
        public T Call<T>(string method, params object[] args) { throw new NotSupportedException(); }
        public void Call(string method, params object[] args) { throw new NotSupportedException(); }
        public T Get<T>(string field) { throw new NotSupportedException(); }
        public T GetStatic<T>(string field) { throw new NotSupportedException(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

// Imported by the scripts but nothing in them is used; a marker type makes each namespace exist.
namespace UnityEngine.EventSystems { internal class Marker { } }
namespace UnityEngine.UI { internal class Marker { } }
