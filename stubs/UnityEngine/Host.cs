// Stand-in for the Unity engine: the host loop that the example and the tests drive in place of the
// player. It runs frames (Start, FixedUpdate, Update, Invokes and coroutines, one OnGUI pass, destroys,
// level loads, time), takes the next frame's input, and records what the player would see and what left
// the game.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>The GUI controls of the last OnGUI pass.</summary>
        public static readonly List<GuiControl> Gui = new List<GuiControl>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> LoadedLevels = new List<string>();
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Requests = new List<string>();
        public static bool QuitCalled;

        /// <summary>Builds the objects of a level that Application.LoadLevel loads (no scene files exist).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Runs every frame after Update (the network stand-in hooks in here); kept across Reset.</summary>
        public static event Action EveryFrame;
        /// <summary>Runs on Reset, so other stand-ins can clear their state; kept across Reset.</summary>
        public static event Action Resetting;
        /// <summary>When set, game time follows the wall clock (a frame waits for its 0.02 s).</summary>
        public static bool Paced;

        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly bool[] mouse = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touches = new Touch[0];
        static Vector2 mouseGui;
        static string typed = string.Empty;
        static readonly Stopwatch clock = new Stopwatch();

        /// <summary>Removes every object and clears time, input, records, PlayerPrefs and settings.</summary>
        public static void Reset()
        {
            foreach (GameObject g in Scene.objects.ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Scene.objects.Clear(); Scene.pendingDestroy.Clear(); Scene.coroutines.Clear(); Scene.invokes.Clear();
            Gui.Clear(); OpenedUrls.Clear(); LoadedLevels.Clear(); Log.Clear(); Requests.Clear();
            QuitCalled = false; SceneBuilder = null; Paced = false;
            Time.time = 0; clock.Restart();
            keys.Clear(); Array.Clear(mouse, 0, 3); axes.Clear(); touches = new Touch[0]; typed = string.Empty; mouseGui = Vector2.zero;
            Input.keys.Clear(); Input.keysBefore.Clear(); Input.axes.Clear(); Input.frameTouches = new Touch[0]; Input.inputString = string.Empty;
            Array.Clear(Input.mouse, 0, 3); Array.Clear(Input.mouseBefore, 0, 3); Input.gyro.enabled = false; Input.gyro.attitude = Quaternion.identity;
            PlayerPrefs.values.Clear();
            Application.platform = RuntimePlatform.WindowsPlayer; Application.systemLanguage = SystemLanguage.English;
            Application.loadedLevelName = "main"; Application.levelToLoad = null;
            Screen.width = 1280; Screen.height = 720; Screen.dpi = 0; Screen.orientation = ScreenOrientation.LandscapeLeft;
            GUI.Reset();
            WWW.CancelAll();
            Resetting?.Invoke();
        }

        // ---- input for the next frame (GUI coordinates: x from the left, y from the top) ----
        public static void KeyDown(KeyCode k) { keys.Add(k); }
        public static void KeyUp(KeyCode k) { keys.Remove(k); }
        public static void MouseMove(float x, float y) { mouseGui = new Vector2(x, y); }
        public static void MouseDown(float x, float y, int button = 0) { MouseMove(x, y); mouse[button] = true; }
        public static void MouseUp(float x, float y, int button = 0) { MouseMove(x, y); mouse[button] = false; }
        public static void Type(string text) { typed += text; }
        public static void SetAxis(string name, float value) { axes[name] = value; }
        public static void SetTouches(params Touch[] t) { touches = t; }
        public static void SetGyro(Quaternion attitude) { Input.gyro.attitude = attitude; }

        /// <summary>A left click: pressed in one frame, released in the next.</summary>
        public static void Click(float x, float y) { MouseDown(x, y); Frame(); MouseUp(x, y); Frame(); }
        /// <summary>A key held for one frame, released in the next.</summary>
        public static void Tap(KeyCode k) { KeyDown(k); Frame(); KeyUp(k); Frame(); }

        /// <summary>A prefab: kept out of the scene (not updated, not found, not unloaded), ready for Instantiate.</summary>
        public static GameObject Prefab(GameObject g) { g.isPrefab = true; return g; }

        /// <summary>A GameObject holding the script, its fields set before Awake, as a scene sets them.</summary>
        public static Component Place(Type script, Action<Component> setFields)
        {
            GameObject go = new GameObject(script.Name);
            go.SetActive(false);
            Component c = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(script).Invoke(go, null);
            setFields(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>The field of that name on the script or a class it derives from; null when there is none.</summary>
        public static System.Reflection.FieldInfo SerializedField(Type script, string name)
        {
            System.Reflection.FieldInfo field = null;
            for (Type t = script; field == null && t != null; t = t.BaseType)
                field = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            return field;
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs frames until the condition holds; false when maxFrames pass first.</summary>
        public static bool RunUntil(Func<bool> condition, int maxFrames = 1000)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition()) return true;
                Frame();
                // While a request is out, game time goes no faster than the wall clock.
                if (!Paced && Scene.coroutines.Any(c => c.routine.Current is WWW w && !w.isDone)) Thread.Sleep((int)(Time.deltaTime * 1000));
            }
            return condition();
        }

        public static void Frame()
        {
            Input.keysBefore = Input.keys; Input.keys = new HashSet<KeyCode>(keys);
            Array.Copy(Input.mouse, Input.mouseBefore, 3); Array.Copy(mouse, Input.mouse, 3);
            Input.axes = new Dictionary<string, float>(axes); axes.Clear();
            Input.frameTouches = touches;
            Input.mouse3 = new Vector3(mouseGui.x, Screen.height - mouseGui.y, 0);
            Input.inputString = typed; typed = string.Empty;

            // Scripts added by a Start start in the same frame, before any Update.
            for (List<MonoBehaviour> fresh; (fresh = Scene.Behaviours().Where(b => !b.started).ToList()).Count > 0;)
                foreach (MonoBehaviour b in fresh)
                    if (!b.started && !b.destroyed) { b.started = true; Scene.Call(b, "Start"); }
            foreach (MonoBehaviour b in Scene.Behaviours()) if (b.started) Scene.Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Scene.Behaviours()) if (b.started) Scene.Call(b, "Update");
            EveryFrame?.Invoke();
            Scene.RunInvokes();
            Scene.RunCoroutines();

            GUI.BeginPass();
            foreach (MonoBehaviour b in Scene.Behaviours())
                if (b.started && Scene.Method(b.GetType(), "OnGUI") != null) { GUI.BeginScript(); Scene.Call(b, "OnGUI"); }
            GUI.EndPass();

            Scene.DestroyPending();
            if (Application.levelToLoad != null)
            {
                string level = Application.levelToLoad;
                Application.levelToLoad = null;
                foreach (GameObject g in Scene.Live().Where(g => g.transform.parent == null)) Scene.DestroyNow(g);
                Scene.invokes.Clear();
                Application.loadedLevelName = level;
                LoadedLevels.Add(level);
                SceneBuilder?.Invoke(level);
            }

            Time.time += Time.deltaTime;
            if (Paced)
            {
                int wait = (int)(Time.time * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
        }

        /// <summary>The first control of the last GUI pass whose text contains the words given.</summary>
        public static GuiControl Find(string text, string kind = null)
        {
            return Gui.FirstOrDefault(c => c.Text.Contains(text) && (kind == null || c.Kind == kind));
        }

        /// <summary>Clicks the centre of a control of the last GUI pass, then runs a frame that draws the result.</summary>
        public static void Press(GuiControl c) { Click(c.Rect.x + c.Rect.width / 2, c.Rect.y + c.Rect.height / 2); Frame(); }

        /// <summary>Application events sent to every script, as when the player leaves or pauses the game.</summary>
        public static void Broadcast(string message, object value = null)
        {
            foreach (MonoBehaviour b in Scene.Behaviours()) Scene.Call(b, message, value);
        }
    }
}
