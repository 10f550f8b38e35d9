// Stand-in for the Unity engine's objects, components, time and player loop, written for this project (not Unity's code).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool la = Alive(a), lb = Alive(b);
            if (!la || !lb) return la == lb;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && !Alive(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }
        /// <summary>
        /// The ID here is the runtime hash code, which can repeat between live objects; Unity's
        /// instance IDs are unique while the objects exist.
        /// </summary>
        public int GetInstanceID() { return GetHashCode(); }

        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float t) { if (Alive(o)) Host.destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, o)); }
        public static void DestroyImmediate(Object o) { Host.DestroyNow(o); }
        /// <summary>
        /// Empty body in this stub: nothing is kept, and Host.Reset clears the whole scene. In
        /// Unity the object survives a scene load.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }

        public static Object Instantiate(Object original) { return Instantiate(original, original is GameObject g ? g.transform.position : original is Component c ? c.transform.position : Vector3.zero, original is GameObject g2 ? g2.transform.rotation : original is Component c2 ? c2.transform.rotation : Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (original is GameObject go) return Host.Clone(go, position, rotation);
            if (original is Component c)
            {
                GameObject clone = Host.Clone(c.gameObject, position, rotation);
                return clone.components[c.gameObject.components.IndexOf(c)];
            }
            Object copy = (Object)original.MemberwiseClone();
            copy.destroyed = false;
            copy.name = original.name + "(Clone)";
            return copy;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            return Host.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;
        internal bool awake;
        bool activeSelfFlag = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, new Type[0]) { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Host.scene.Add(this);
            awake = true;
            AddComponent(typeof(Transform));
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy { get { return activeSelfFlag && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            if (value) Host.AwakeTree(this);
            else Host.StopCoroutines(this);
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform t in transform) t.gameObject.SetActiveRecursively(value);
            SetActive(value);
        }
        public bool CompareTag(string t) { return tag == t; }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is Collider col) Physics.colliders.Add(col);
            if (c is MonoBehaviour mb) Host.behaviours.Add(mb);
            if (awake && activeInHierarchy && !isPrefab) Host.Awake(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type && !c.destroyed); }
        public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray(); }
        public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            if (includeInactive || activeInHierarchy) list.AddRange(GetComponents(type));
            foreach (Transform t in transform) list.AddRange(t.gameObject.GetComponentsInChildren(type, includeInactive));
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Host.Send(this, methodName, value, value != null) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        bool Broadcast(string methodName, object parameter)
        {
            if (!activeInHierarchy) return false;
            bool found = Host.Send(this, methodName, parameter, parameter != null);
            foreach (Transform t in transform) found |= t.gameObject.Broadcast(methodName, parameter);
            return found;
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Host.scene.ToArray())
                    if (root.name == parts[0] && root.transform.parent == null && root.activeInHierarchy)
                    {
                        Transform t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return Host.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public bool CompareTag(string t) { return owner.tag == t; }

        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
        public Component GetComponent(string type) { return owner.GetComponent(type); }
        public Component[] GetComponents(Type type) { return owner.GetComponents(type); }
        public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
        public Component[] GetComponentsInChildren(Type type) { return owner.GetComponentsInChildren(type); }

        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
        public void BroadcastMessage(string methodName) { owner.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { owner.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { owner.BroadcastMessage(methodName, parameter, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { owner.BroadcastMessage(methodName, options); }

        public Renderer renderer { get { return owner.renderer; } }
        public GUIText guiText { get { return owner.guiText; } }
        public GUITexture guiTexture { get { return owner.guiTexture; } }
        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public Collider collider { get { return owner.collider; } }
        public AudioSource audio { get { return owner.audio; } }
        public Animation animation { get { return owner.animation; } }
        public Camera camera { get { return owner.camera; } }
        public Light light { get { return owner.light; } }
        public ParticleSystem particleSystem { get { return owner.particleSystem; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// enabled is a plain field here, so changing it calls no OnEnable or OnDisable. Awake is
        /// called on its own, with no OnEnable after it. Unity calls both.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public bool useGUILayout = true;

        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Host.FindMethod(GetType(), methodName, value != null);
            return Host.StartCoroutine(this, (IEnumerator)m.Invoke(this, value != null ? new[] { Host.Convert(value, m.GetParameters()[0].ParameterType) } : new object[0]));
        }
        public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Host.coroutines) if (c.owner == this) c.done = true; }
        public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time }); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
        public void CancelInvoke() { Host.invokes.RemoveAll(p => p.owner == this); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(p => p.owner == this && p.method == methodName); }
        public bool IsInvoking(string methodName) { return Host.invokes.Any(p => p.owner == this && p.method == methodName); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object waitingFor;
        internal float wakeAt;
        internal int resumeFrame;
        internal long seq;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public static class Time
    {
        internal static double clock; // kept in double precision as Unity keeps it; time is its float
        public static float time { get { return (float)clock; } }
        public static float deltaTime { get; internal set; } = 0.02f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// timeScale is stored but never read: Step always advances the clock and deltaTime by
        /// fixedDeltaTime. In Unity a timeScale of 0 halts time and 2 doubles its pace.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
        /// <summary>
        /// This gives the simulated clock, which Host.Reset sets back to 0. In Unity it is real
        /// time since the player started, unaffected by timeScale.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        /// <summary>
        /// This is the same clock as time. In Unity it counts from the last scene load.
        /// </summary>
        public static float timeSinceLevelLoad { get { return time; } }
    }

    // The host's part of the engine: the scene, the player loop and the calls that only example/ and tests/ make.
    public static class Host
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static bool updating;
        static long yields;
        internal static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
        internal class Pending { public MonoBehaviour owner; public string method; public float at; public float repeat; }
        internal static List<Pending> invokes = new List<Pending>();
        static Dictionary<string, Type> types = new Dictionary<string, Type>();
        static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        // Empties the scene and resets the clock, the input and the log.
        public static void Reset()
        {
            foreach (GameObject g in scene) g.destroyed = true;
            scene.Clear();
            behaviours.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            invokes.Clear();
            Physics.Reset();
            Time.clock = 0;
            Time.frameCount = 0;
            Random.seed = 0;
            Input.Reset();
            Debug.lines.Clear();
            Application.Reset();
        }

        // Keeps an object (and its children) out of the scene as a prefab: it never runs and Find does not see it.
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren(typeof(Transform), true))
            {
                scene.Remove(t.gameObject);
                t.gameObject.isPrefab = true;
            }
            return go;
        }

        // Runs the player loop for the given simulated seconds.
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - Time.fixedDeltaTime * 0.5f;
            while (Time.time < end) Step();
        }

        // One frame of the player loop.
        public static void Step()
        {
            // Each frame here lasts exactly fixedDeltaTime and calls FixedUpdate exactly once. In
            // Unity frame length varies, and a frame may run FixedUpdate zero or several times.
            Time.frameCount++;
            Time.deltaTime = Time.fixedDeltaTime;
            Time.clock += Time.fixedDeltaTime;
            updating = false;
            Starts();
            Message("FixedUpdate");
            Physics.Simulate(Time.fixedDeltaTime);
            Starts();
            updating = true;
            Message("Update");
            RunCoroutines();
            Message("LateUpdate");
            GUI.BeginFrame();
            Message("OnGUI");
            for (int i = 0; i < destroyQueue.Count; i++)
                if (destroyQueue[i].Key <= Time.time + 1e-4f) { DestroyNow(destroyQueue[i].Value); destroyQueue.RemoveAt(i--); }
            Input.EndFrame();
        }

        static List<MonoBehaviour> Running()
        {
            behaviours.RemoveAll(b => b.destroyed);
            return behaviours.FindAll(b => b.enabled && !b.gameObject.isPrefab && b.gameObject.activeInHierarchy);
        }

        static void Starts()
        {
            foreach (MonoBehaviour b in Running())
                if (!b.started)
                {
                    b.started = true;
                    Call(b, "Start", null, false);
                }
        }

        static void Message(string name)
        {
            foreach (MonoBehaviour b in Running())
                if (b.started && !b.destroyed && b.enabled && Methods(b.GetType(), name).Length > 0) Call(b, name, null, false);
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour b) Call(b, "Awake", null, false);
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy || g.isPrefab) return;
            if (!g.awake)
            {
                g.awake = true;
                foreach (Component c in g.components.ToArray()) Awake(c);
            }
            foreach (Transform t in g.transform) AwakeTree(t.gameObject);
        }

        // Calls a message on one behaviour; an IEnumerator result runs as a coroutine. False when it has no such method.
        internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
        {
            MethodInfo[] found = Methods(b.GetType(), name);
            if (found.Length == 0) return false;
            MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? found[0];
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length > 1 || ps.Length == 1 && !hasArg)
            {
                Debug.LogError("Failed to call function " + name + " of class " + b.GetType().Name + ": the argument count does not fit");
                return true;
            }
            object result;
            try { result = m.Invoke(b, ps.Length == 1 ? new[] { Convert(arg, ps[0].ParameterType) } : new object[0]); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.ToString()); return true; }
            if (result is IEnumerator routine) StartCoroutine(b, routine);
            return true;
        }

        internal static bool Send(GameObject g, string name, object arg, bool hasArg)
        {
            bool found = false;
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) found |= Call(b, name, arg, hasArg);
            return found;
        }

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            MethodInfo[] found = Methods(type, name);
            return found.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? found.FirstOrDefault() ?? throw new MissingMethodException(type.Name, name);
        }

        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is IConvertible && type.IsPrimitive) return System.Convert.ChangeType(value, type);
            return value;
        }

        internal static Type FindType(string name)
        {
            if (!types.TryGetValue(name, out Type t))
            {
                t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                    .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
                types[name] = t ?? throw new ArgumentException("no component class named " + name);
            }
            return t;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Advance(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.ToString()); more = false; }
            if (!more) { c.done = true; return; }
            object y = c.routine.Current;
            c.waitingFor = y;
            c.seq = ++yields;
            // what it yields from Update on is waited for from the next frame on, as in Unity
            c.resumeFrame = updating ? Time.frameCount + 1 : Time.frameCount;
            if (y is WaitForSeconds w) c.wakeAt = Time.time + w.seconds;
        }

        static void RunCoroutines()
        {
            // resumed in the order they yielded, as Unity does (a message shown after a wait is not wiped by an older wait ending in the same frame)
            foreach (Coroutine c in coroutines.OrderBy(c => c.seq).ToArray())
            {
                if (c.done || Time.frameCount < c.resumeFrame) continue;
                if (!Object.Alive(c.owner) || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.waitingFor is WaitForSeconds && Time.time + 1e-4f < c.wakeAt) continue;
                if (c.waitingFor is Coroutine other && !other.done) continue;
                Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Pending p in invokes.ToArray())
                if (p.at <= Time.time + 1e-4f)
                {
                    if (p.repeat > 0) p.at += p.repeat; else invokes.Remove(p);
                    if (Object.Alive(p.owner) && p.owner.gameObject.activeInHierarchy) Call(p.owner, p.method, null, false);
                }
        }

        internal static void StopCoroutines(GameObject g)
        {
            foreach (Coroutine c in coroutines) if (c.owner != null && c.owner.transform.IsChildOf(g.transform)) c.done = true;
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            if (o is GameObject g)
            {
                foreach (Transform t in g.GetComponentsInChildren(typeof(Transform), true).Reverse())
                {
                    foreach (Component c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                    scene.Remove(t.gameObject);
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            }
            else if (o is Component c && !(o is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CopyTree(original, null, map);
            root.name = original.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            AwakeTree(root);
            return root;
        }

        static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag, layer = from.layer };
            to.awake = false;
            if (!from.activeSelf) to.SetActive(false);
            Transform ft = from.transform, tt = to.transform;
            map[from] = to;
            map[ft] = tt;
            tt.SetLocal(parent, ft.localPosition, ft.localRotation, ft.localScale);
            foreach (Component c in from.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = to;
                    to.components.Add(copy);
                    if (copy is Collider col) Physics.colliders.Add(col);
                    if (copy is MonoBehaviour mb) behaviours.Add(mb);
                    map[c] = copy;
                }
            foreach (Transform child in ft) CopyTree(child.gameObject, tt, map);
            return to;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Host).Assembly;
            // Scripts outside this assembly have only their public fields copied to the clone;
            // private fields keep the values the constructor gave them. Unity also copies private
            // fields marked SerializeField.
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((engine || f.IsPublic) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                        f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
            if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, bool engine)
        {
            if (v is Object o && map.TryGetValue(o, out Object mapped)) return mapped;
            if (v is Material mat && engine) return Object.Instantiate(mat);
            if (v is System.Array a && !a.GetType().GetElementType().IsValueType)
            {
                var copy = (System.Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(copy.GetValue(i), map, engine), i);
                return copy;
            }
            if (v is System.Array va) return va.Clone();
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, map, engine));
                return copy;
            }
            // Any other reference, such as a dictionary or an instance of a plain class, is shared
            // between the original and the clone here. Unity gives the clone its own copy of a
            // serializable class, and leaves fields it does not serialize at their initial values.
            return v;
        }
    }
}
