// The stand-in engine's core: the frame loop, lifecycle messages, coroutines, InvokeRepeating, SendMessage,
// Instantiate, Destroy and scene loading. The host (host/) drives it through the public members here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static List<MonoBehaviour> pendingAwake;
        static AsyncOperation pendingLoad;
        static string pendingScene;

        public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }
        internal static int frame;
        public static string sceneName = "";
        internal static bool BuildingAsset;
        /// <summary>Called once a scene has been built (the host uses it to log scene changes).</summary>
        public static event Action<string> SceneLoaded;

        // ---- the host's side ----
        public static void RegisterScene(string name, Action build) { scenes[name] = build; sceneOrder.Add(name); }

        /// <summary>Builds a prefab: an object tree in no scene, with no lifecycle until Instantiate copies it.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try { return build(); }
            finally { BuildingAsset = was; }
        }

        /// <summary>Builds a prefab that Resources.Load(path) returns.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { assets[path] = BuildAsset(build); }

        /// <summary>Destroys the last run's objects (so components leave their registries, as on a scene change) and clears
        /// every timer, pref, record and registration but the logged exceptions: a new run of the game.</summary>
        public static void Reset()
        {
            DestroyAll();
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear();
            scenes.Clear(); sceneOrder.Clear(); assets.Clear();
            pendingScene = null; pendingLoad = null; pendingAwake = null; sceneName = ""; frame = 0;
            Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); Application.quitRequested = false;
            AndroidJavaObject.calls.Clear(); AndroidJavaObject.sound = true;
            SceneLoaded = null;
        }

        public static void LoadScene(string name) { pendingScene = name; ProcessLoad(); }

        /// <summary>Runs one frame of the given real length.</summary>
        public static void Step(float dt)
        {
            frame++;
            Time.Advance(dt);
            // A Transform given here skips this branch and destroys its whole GameObject below.
            // Unity refuses to destroy a Transform and only logs an error.
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && !b.started) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate is sent exactly once per Step, however long the step is, and
            // Time.fixedDeltaTime is never consulted. Unity instead sends FixedUpdate zero or more
            // times per frame, once for each fixedDeltaTime of game time that has passed.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (Live(b) && b.started) Call(b, message, null);
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.time < i.at) continue;
                i.at += Math.Max(i.repeat, 0.0001f);
                if (i.owner.isActiveAndEnabled) Call(i.owner, i.method, null);
            }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame < frame && (c.wait == null || c.wait())) Advance(c);
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Live(b) && b.started) Call(b, "LateUpdate", null);
            Input.EndFrame();
            foreach (var d in doomed.ToArray())
                if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); }
            ProcessLoad();
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.go.activeInHierarchy; }

        // ---- scenes ----
        internal static string SceneAt(int index) { return sceneOrder[index]; }
        internal static int SceneIndex(string name) { return sceneOrder.IndexOf(name); }

        internal static AsyncOperation RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) { Debug.Log("Scene '" + name + "' couldn't be loaded"); return new AsyncOperation { isDone = true }; }
            pendingScene = name;
            return pendingLoad = new AsyncOperation();
        }

        static void ProcessLoad()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            AsyncOperation op = pendingLoad;
            pendingScene = null; pendingLoad = null;
            DestroyAll();
            sceneName = name;
            BuildScene(scenes[name]);
            if (op != null) op.isDone = true;
            SceneLoaded?.Invoke(name);
        }

        static void DestroyAll()
        {
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null) DestroyNow(g);
        }

        /// <summary>Builds objects with Awake and OnEnable held back until all are made, as a scene load does.</summary>
        static void BuildScene(Action build)
        {
            bool outer = pendingAwake == null;
            if (outer) pendingAwake = new List<MonoBehaviour>();
            try { build(); }
            finally
            {
                if (outer)
                {
                    List<MonoBehaviour> list = pendingAwake;
                    pendingAwake = null;
                    foreach (MonoBehaviour b in list) if (!b.destroyed && b.go.activeInHierarchy) Activate(b);
                }
            }
        }

        // ---- lifecycle ----
        internal static void Activate(MonoBehaviour b)
        {
            if (b.go.isAsset) return;
            if (pendingAwake != null) { if (!pendingAwake.Contains(b)) pendingAwake.Add(b); return; }
            if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
            if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable", null);
        }

        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            foreach (GameObject g in GameObject.Walk(root, false).ToList())
                foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) Activate(b);
                    else
                    {
                        if (b.awoken && b.enabled) Call(b, "OnDisable", null);
                        coroutines.ForEach(c => { if (c.owner == b) c.done = true; });
                    }
                }
        }

        internal static void ScheduleDestroy(Object obj, float t) { doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            Component comp = obj as Component;
            if (comp != null && !(comp is Transform))
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null && b.awoken && b.enabled && b.go.activeInHierarchy) Call(b, "OnDisable", null);
                Bury(comp);
                comp.go.components.Remove(comp);
                return;
            }
            if (comp == null && !(obj is GameObject)) { obj.destroyed = true; return; } // an asset, such as a material
            GameObject go = obj as GameObject ?? comp.go;
            if (go.activeInHierarchy) ActiveChanged(go, false);
            foreach (GameObject g in GameObject.Walk(go, true).ToList())
            {
                foreach (Component c in g.components) Bury(c);
                g.destroyed = true;
                objects.Remove(g);
            }
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
        }

        static void Bury(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.awoken) Call(b, "OnDestroy", null);
                behaviours.Remove(b);
                coroutines.ForEach(co => { if (co.owner == b) co.done = true; });
                invokes.RemoveAll(i => i.owner == b);
            }
            c.destroyed = true;
        }

        // ---- messages ----
        // A type's receiver of a message, and the type of its one parameter (null if it takes none); looked up once.
        static readonly Dictionary<(Type, string), (MethodInfo method, Type parameter)> receivers = new Dictionary<(Type, string), (MethodInfo, Type)>();

        static (MethodInfo method, Type parameter) Receiver(Type type, string name)
        {
            (MethodInfo method, Type parameter) r;
            if (receivers.TryGetValue((type, name), out r)) return r;
            MethodInfo m = null;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            ParameterInfo[] ps = m == null ? new ParameterInfo[0] : m.GetParameters();
            return receivers[(type, name)] = (m, ps.Length == 1 ? ps[0].ParameterType : null);
        }

        /// <summary>Calls a method by name as Unity's messages do; an IEnumerator result is started as a coroutine.</summary>
        internal static void Call(Component target, string name, object value)
        {
            (MethodInfo method, Type parameter) r = Receiver(target.GetType(), name);
            if (r.method == null) return;
            object[] args = r.parameter == null ? null : new[] { Convert(value, r.parameter) };
            object result;
            try { result = r.method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
            if (result is IEnumerator && target is MonoBehaviour) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
        }

        static object Convert(object value, Type type)
        {
            if (value == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(value)) return value;
            if ((value is float || value is double) && type != typeof(float) && type != typeof(double)) value = Math.Truncate(System.Convert.ToDouble(value));
            if (value is IConvertible && (type.IsPrimitive || type == typeof(string) || type.IsEnum))
                return type.IsEnum ? Enum.ToObject(type, System.Convert.ToInt32(value)) : System.Convert.ChangeType(value, type);
            return value;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.wait = null;
            while (!c.done && c.stack.Count > 0)
            {
                bool more;
                try { more = c.stack.Peek().MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = c.stack.Peek().Current;
                c.frame = frame;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) { float until = Time.time + ((WaitForSeconds)y).seconds; c.wait = () => Time.time >= until; }
                else if (y is Coroutine) { Coroutine other = (Coroutine)y; c.wait = () => other.done || other.stack.Count == 0; }
                else if (y is AsyncOperation) { AsyncOperation op = (AsyncOperation)y; c.wait = () => op.isDone; }
                else if (y is WWW) { WWW w = (WWW)y; c.wait = () => w.isDone; }
                return;
            }
            c.done = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = null;
            BuildScene(() =>
            {
                copy = CopyTree(src, null, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                copy.name = src.name + "(Clone)";
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
                foreach (GameObject g in GameObject.Walk(copy, false).ToList())
                    foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Activate(b);
            });
            return original is GameObject ? copy : map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name) { tag = src.tag, activeSelfFlag = src.activeSelfFlag };
            map[src] = g;
            map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                g.AddComponentInternal(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children) CopyTree(child.gameObject, g.transform, map);
            return g;
        }

        // A component type's copied fields: its own and its bases', less the engine's bookkeeping (Object, Component and
        // MonoBehaviour's; Behaviour's enabled flag is copied); looked up once.
        static readonly Dictionary<Type, FieldInfo[]> copiedFields = new Dictionary<Type, FieldInfo[]>();

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            FieldInfo[] fields;
            if (!copiedFields.TryGetValue(from.GetType(), out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
                    if (t != typeof(Component) && t != typeof(MonoBehaviour))
                        list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly));
                copiedFields[from.GetType()] = fields = list.ToArray();
            }
            foreach (FieldInfo f in fields) f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (!ReferenceEquals(o, null)) { Object n; return map.TryGetValue(o, out n) ? n : o; }
            Delegate d = value as Delegate;
            if (d != null && d.Target is Object && map.ContainsKey((Object)d.Target))
                return Delegate.CreateDelegate(d.GetType(), map[(Object)d.Target], d.Method);
            if (value is Array)
            {
                Array a = (Array)((Array)value).Clone();
                if (a.Rank == 1) for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList && value.GetType().IsGenericType)
            {
                IList l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) l.Add(Remap(item, map));
                return l;
            }
            return value;
        }
    }

    public class AsyncOperation { public bool isDone; }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
