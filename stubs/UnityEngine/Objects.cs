// Stand-in for the Unity engine: objects, components and the scene they live in. Destroy takes effect at
// the end of the frame; a destroyed object compares equal to null, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = string.Empty;
        internal bool destroyed;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Equals compares references only, so a destroyed object's Equals(null) gives false in
        /// this stub, unlike Unity, where Equals treats a destroyed object as null just as == does.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        /// <summary>Removes the object at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (!IsNull(obj)) Scene.pendingDestroy.Add(obj); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject clone = Scene.Clone(source);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            if (original is Component comp) return clone.components[source.components.IndexOf(comp)];
            return clone;
        }

        /// <summary>
        /// Components on inactive GameObjects are returned too, unlike Unity, whose
        /// FindObjectsOfType leaves them out.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component { return Scene.Components<T>().ToArray(); }

        public override string ToString() { return name; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Method)] public class RPC : Attribute { }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isPrefab;
        internal bool IsAsset { get { return isPrefab || (transform.parent != null && transform.parent.gameObject.IsAsset); } }
        /// <summary>
        /// Any string is accepted as a tag, and FindGameObjectsWithTag gives an empty array for an
        /// unknown one, unlike Unity, which throws for a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Scene.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeSelf; } set { SetActive(value); } }

        /// <summary>
        /// Activating only calls Awake on scripts not yet awoken; SetActive sends no OnEnable or
        /// OnDisable, unlike Unity, which sends them on activation and deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && activeInHierarchy && !IsAsset) Scene.AwakeAll(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy && !IsAsset && c is MonoBehaviour mb) Scene.Awake(mb);
            return c;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components) if (!c.destroyed && c is T t) return t;
            return null;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        /// <summary>Calls the method of that name on every script of this object (value passed when it takes one).</summary>
        public void SendMessage(string methodName, object value)
        {
            // A method name that no script has is skipped silently, unlike Unity, whose default
            // options log an error when a message has no receiver.
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Scene.Call(mb, methodName, value);
        }

        /// <summary>
        /// The name is matched whole and never walked as a path, unlike Unity, which follows a name
        /// containing '/' down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Scene.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() where T : class { return owner.GetComponent<T>(); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it sends no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Scene.Step(c);
            if (!c.done) Scene.coroutines.Add(c);
            return c;
        }

        public void Invoke(string methodName, float time)
        {
            Scene.invokes.Add(new Scene.Invocation { target = this, method = methodName, due = Time.time + time });
        }
    }

    public enum Space { World, Self }

    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentT; }
            // Only world position and rotation are kept; localScale stays as it was, unlike Unity,
            // which also adjusts it to keep the world scale.
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                if (parentT != null) parentT.children.Remove(this);
                parentT = value;
                if (value != null) value.children.Add(this);
                position = p; rotation = r;
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int i) { return children[i]; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
            set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Translate(Vector3 v) { position = position + TransformDirection(v); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
        public void Rotate(float x, float y, float z) { Rotate(x, y, z, Space.Self); }
        public void Rotate(float x, float y, float z, Space space)
        {
            if (space == Space.Self) localRotation = localRotation * Quaternion.Euler(x, y, z);
            else rotation = Quaternion.Euler(x, y, z) * rotation;
        }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }

        /// <summary>
        /// Only direct children are matched, by whole name, unlike Unity's Transform.Find, which
        /// also follows a '/' path into deeper children.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name && !c.destroyed); }
        public Transform FindChild(string name) { return Find(name); }
    }

    public class Collider : Component { public bool enabled = true; public bool isTrigger; }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool useGravity = true;
        public float mass = 1;
        /// <summary>A force applied for one fixed step changes the velocity by F * dt / m.</summary>
        public void AddForce(float x, float y, float z) { velocity = velocity + new Vector3(x, y, z) * (Time.fixedDeltaTime / mass); }
    }

    public class Material : Object { public Color color = Color.white; }
    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared = new Material();
        int materialOwner;
        /// <summary>The renderer's own material: the first read on a copied renderer copies the shared one, as in Unity.</summary>
        public Material material
        {
            get
            {
                int me = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
                if (materialOwner != me) { shared = new Material { color = shared.color }; materialOwner = me; }
                return shared;
            }
            set { shared = value; materialOwner = System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        }
    }
    public class TextMesh : Component { public string text = string.Empty; }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
        public Matrix4x4 projectionMatrix;
        /// <summary>The enabled camera whose object is tagged MainCamera.</summary>
        public static Camera main { get { return Scene.Components<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera" && c.gameObject.activeInHierarchy); } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool b) && b; }
    }

    public class AudioClip : Object { }
    /// <summary>No sound is played; only the playing state is kept.</summary>
    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, unlike Unity, where it turns false when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Font : Object { }
    public class TextAsset : Object { public string text = string.Empty; }

    public class Texture : Object
    {
        protected int w, h;
        public int width { get { return w; } }
        public int height { get { return h; } }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mipmap arguments are ignored: every texture holds one Color per pixel
        /// with no mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { w = width; h = height; pixels = new Color[width * height]; }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = c; }
        public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, h - 1) * w + Math.Clamp(x, 0, w - 1)]; }
        public void Apply() { }

        /// <summary>A texture with the size given in a PNG header, or null when the bytes are no PNG.</summary>
        internal static Texture2D FromPng(byte[] data)
        {
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return null;
            int W = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            int H = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return new Texture2D(W, H);
        }
    }

    /// <summary>The scene: every live GameObject, the scripts' coroutines and Invokes, and pending destroys.</summary>
    internal static class Scene
    {
        internal class Invocation { public MonoBehaviour target; public string method; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }
        internal static IEnumerable<T> Components<T>() where T : Component
        {
            return Live().SelectMany(g => g.components).OfType<T>().Where(c => !c.destroyed).ToList();
        }
        internal static List<MonoBehaviour> Behaviours()
        {
            return Components<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        internal static MethodInfo Method(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
            for (Type c = t; c != null && m == null; c = c.BaseType)
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(t, name)] = m;
        }

        /// <summary>Runs a message; an exception is logged and the frame goes on, as in Unity.</summary>
        internal static void Call(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void AwakeAll(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Awake(b);
            foreach (Transform c in g.transform.children.ToList()) if (c.gameObject.activeSelf) AwakeAll(c.gameObject);
        }

        internal static void Step(Coroutine c)
        {
            try { c.done = !c.routine.MoveNext(); }
            catch (Exception e) { c.done = true; Debug.LogException(e); }
        }

        /// <summary>
        /// Any other yielded value, such as a WaitForSeconds, counts as ready on the next run,
        /// unlike Unity, which waits for it.
        /// </summary>
        internal static bool Ready(object yielded)
        {
            if (yielded is WWW www) return www.isDone;
            if (yielded is Coroutine co) return co.done;
            return true;
        }

        internal static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                // Only a destroyed owner ends a routine, unlike Unity, which also stops a script's
                // coroutines when its GameObject is deactivated.
                if (c.owner == null) { c.done = true; }
                else if (Ready(c.routine.Current)) Step(c);
                if (c.done) coroutines.Remove(c);
            }
        }

        internal static void RunInvokes()
        {
            foreach (Invocation i in invokes.Where(i => i.due <= Time.time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (i.target != null) Call(i.target, i.method);
            }
        }

        internal static void DestroyPending()
        {
            while (pendingDestroy.Count > 0)
            {
                List<Object> list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
        }

        /// <summary>
        /// Destroying a Transform here destroys its whole GameObject, unlike Unity, which refuses
        /// to destroy a Transform and logs an error.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in g.components.Skip(1).ToList()) DestroyNow(c);
                g.destroyed = g.transform.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (o is Transform t) { DestroyNow(t.gameObject); }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        /// <summary>Clones a hierarchy: the serialized fields are copied, and references into the original point into the clone.</summary>
        internal static GameObject Clone(GameObject source)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.isPrefab = false;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (!(pair.Key is Component from) || from is Transform) continue;
                foreach (FieldInfo f in SerializedFields(from.GetType()))
                {
                    object v = f.GetValue(from);
                    if (v is Object uo && map.TryGetValue(uo, out Object mapped)) v = mapped;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        v = copy;
                    }
                    f.SetValue(pair.Value, v);
                }
            }
            if (root.activeInHierarchy) AwakeAll(root);
            return root;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name + (parent == null ? "(Clone)" : string.Empty));
            map[source] = g;
            g.tag = source.tag;
            g.activeSelf = source.activeSelf;
            Transform st = source.transform, t = g.transform;
            map[st] = t;
            if (parent != null) { t.parent = parent; }
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = g;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children.ToList()) CloneTree(child.gameObject, t, map);
            return g;
        }

        /// <summary>
        /// What the engine serializes: all the state of its own components, and of a script the public
        /// fields not marked [NonSerialized] and the fields marked [SerializeField]; other fields keep
        /// the value the class gives them.
        /// </summary>
        static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (Type c = t; c != null && c != typeof(Component) && c != typeof(Object); c = c.BaseType)
                foreach (FieldInfo f in c.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.Name != "awoken" && f.Name != "started"
                        && (c.Assembly == typeof(Object).Assembly || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute))) || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }
    }
}
