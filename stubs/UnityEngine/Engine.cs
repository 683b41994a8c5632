// Stand-in for the Unity 4 engine (UnityEngine): the player loop that Unity runs (Start, Update,
// coroutines, LateUpdate, OnGUI, destruction, level loading), with Time, Debug, Application,
// Screen and PlayerPrefs. `Engine` itself is the stand-in's driver, for a host or a test: it is
// not part of Unity's API (Reset, Frame, Run, Prefab, Click, TypeText, Drawn, Log, SceneBuilder).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public Object target; public object what; public float time;
            public Pending(Object target, object what, float time) { this.target = target; this.what = what; this.time = time; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly Dictionary<Behaviour, int> depths = new Dictionary<Behaviour, int>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        internal static string levelToLoad;
        internal static int frame;

        /// <summary>Builds the named scene after Application.LoadLevel has cleared the old one (the host's part).</summary>
        public static Action<string> SceneBuilder;
        /// <summary>What Debug.Log, print and the stand-ins logged, oldest first.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Also write each logged line to the console.</summary>
        public static bool Echo;
        /// <summary>What the GUI drew in the last frame.</summary>
        public static List<GUI.Drawn> Drawn { get { return GUI.drawn; } }

        /// <summary>Empties the scene and sets time, input, GUI and the log back to their start.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects) { o.destroyed = true; foreach (Component c in o.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); depths.Clear(); started.Clear();
            levelToLoad = null; frame = 0; Log.Clear();
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.realtimeSinceStartup = 0;
            Application.loadedLevelName = string.Empty; Application.isQuit = false;
            Input.Reset(); GUI.Reset(); Random.generator = new System.Random(1);
        }

        /// <summary>A GUI click at (x, y), GUI coordinates (origin top-left), taken by the next frame's OnGUI.</summary>
        public static void Click(float x, float y) { GUI.click = new Vector2(x, y); GUI.focus = GUI.click; }
        /// <summary>Text typed into the GUI field under the last click, taken by the next frame's OnGUI.</summary>
        public static void TypeText(string text) { GUI.typed = text; }

        /// <summary>Keeps a GameObject out of the scene as an asset, for Instantiate to clone.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (GameObject o in go.Tree()) { o.isPrefab = true; objects.Remove(o); }
            return go;
        }

        /// <summary>Runs frames of dt seconds (unscaled) until the given time has gone by.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt) Frame(dt);
        }

        /// <summary>Runs one frame of dt seconds, as Unity's player loop does.</summary>
        public static void Frame(float dt = 0.02f)
        {
            frame++;
            Input.BeginFrame();
            Time.realtimeSinceStartup += dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Behaviour b in Behaviours())
                if (!started.Contains(b) && Live(b))
                {
                    started.Add(b);
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)b, routine);
                }
            // Physics is stepped exactly once per frame by the scaled frame time here, whereas
            // Unity steps physics on a fixed timestep, which can happen zero or several times in
            // one frame.
            Physics.Step(Time.deltaTime);
            foreach (Behaviour b in Behaviours()) if (started.Contains(b) && Live(b)) Call(b, "Update");
            foreach (Pending p in invokes.ToArray())
                if (p.time <= Time.time)
                {
                    invokes.Remove(p);
                    if (p.target) Call(p.target, (string)p.what);
                }
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Ready(c)) Step(c);
            coroutines.RemoveAll(c => c.done || !c.owner);
            foreach (Behaviour b in Behaviours()) if (started.Contains(b) && Live(b)) Call(b, "LateUpdate");

            GUI.BeginFrame();
            foreach (Behaviour b in Behaviours().Where(b => started.Contains(b) && Live(b)).OrderBy(b => depths.TryGetValue(b, out int d) ? d : 0))
            {
                GUI.depth = 0;
                Call(b, "OnGUI");
                depths[b] = GUI.depth;
            }
            GUI.EndFrame();
            AudioSource.Step(Time.deltaTime);
            Animation.Step(Time.deltaTime);

            foreach (Pending p in destroys.ToArray())
                if (p.time <= Time.time) { destroys.Remove(p); DestroyNow(p.target); }
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToArray()) DestroyNow(go);
                invokes.Clear(); destroys.Clear(); coroutines.Clear();
                Application.loadedLevelName = level;
                if (SceneBuilder != null) SceneBuilder(level);
            }
            Input.EndFrame();
        }

        static IEnumerable<Behaviour> Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<Behaviour>().ToArray());
        }
        static bool Live(Behaviour b) { return !b.destroyed && b.enabledSelf && b.gameObject.activeInHierarchy && !b.gameObject.isPrefab; }

        static readonly Dictionary<(Type, string), MethodInfo> callCache = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Calls a parameterless engine message (Start, Update, OnGUI...) if the script declares it.</summary>
        internal static object Call(Object target, string method)
        {
            Type type = target.GetType();
            if (!callCache.TryGetValue((type, method), out MethodInfo m))
            {
                for (Type t = type; t != null && t.Namespace != "UnityEngine" && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                callCache[(type, method)] = m;
            }
            return m == null ? null : Invoke(m, target, null);
        }

        internal static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>The method a message or StartCoroutine by name reaches: the overload that takes the value, else none.</summary>
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            List<MethodInfo> all = new List<MethodInfo>();
            for (Type t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                all.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name));
            MethodInfo fit = all.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 1 && value is IConvertible && m.GetParameters()[0].ParameterType.IsPrimitive)
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? all.FirstOrDefault(m => m.GetParameters().Length == 1 && value == null);
            return fit;
        }

        internal static void Message(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets.ToArray())
            {
                if (!go || !go.activeInHierarchy) continue;
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    if (b.destroyed) continue;
                    MethodInfo m = FindMethod(b.GetType(), name, value);
                    if (m == null) continue;
                    received = true;
                    object[] args = null;
                    if (m.GetParameters().Length == 1)
                    {
                        Type p = m.GetParameters()[0].ParameterType;
                        args = new[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p) };
                    }
                    object result = Invoke(m, b, args);
                    if (result is IEnumerator routine) StartCoroutine(b, routine);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner };
            Step(c);
            if (!c.done) coroutines.Add(c);
            return c;
        }

        static bool Ready(Coroutine c)
        {
            if (!c.owner) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.until - 1e-5f;
                case Coroutine inner: return inner.done || !inner.owner;
                case WWW www: return www.isDone;
                default: return frame > c.yieldFrame;
            }
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                // Like Unity, a coroutine waiting for this one goes on in the same frame.
                foreach (Coroutine p in coroutines.Where(o => o.waitFor == c && !o.done).ToArray()) Step(p);
                return;
            }
            c.waitFor = c.routine.Current;
            c.yieldFrame = frame;
            if (c.waitFor is WaitForSeconds w) c.until = Time.time + w.seconds;
            if (c.waitFor is IEnumerator nested) c.waitFor = StartCoroutine(c.owner, nested);
        }

        /// <summary>As Unity's serializer does, a script's serialized fields hold empty arrays, "" and new serializable objects, never null.</summary>
        internal static void Serialize(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    if (f.GetValue(c) != null || f.IsNotSerialized || !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft == typeof(string)) f.SetValue(c, string.Empty);
                    else if (ft.IsSerializable && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        internal static void ScheduleDestroy(Object obj, float time) { destroys.Add(new Pending(obj, null, time)); }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (GameObject o in go.Tree().Reverse().ToList())
                {
                    foreach (Component c in o.components.ToArray()) Remove(c);
                    o.destroyed = true;
                    objects.Remove(o);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (obj is Component c && !(c is Transform)) { Remove(c); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void Remove(Component c)
        {
            if (c is Behaviour b && b.enabledSelf && c.gameObject.activeInHierarchy && !c.gameObject.isPrefab) Call(c, "OnDisable");
            if (!c.gameObject.isPrefab) Call(c, "OnDestroy");
            c.destroyed = true;
            if (c is Behaviour beh) { started.Remove(beh); depths.Remove(beh); }
        }

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component c)
                {
                    Component target = (Component)pair.Value;
                    target.CopyFrom(c, map);
                    if (c is Behaviour b) ((Behaviour)target).enabledSelf = b.enabledSelf;
                }
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            List<GameObject> tree = copy.Tree().ToList();
            foreach (GameObject o in tree) { o.isPrefab = false; objects.Add(o); }
            foreach (GameObject o in tree)
                foreach (Component c in o.components.ToArray())
                {
                    Call(c, "Awake");
                    if (c is Behaviour b && b.enabledSelf && o.activeInHierarchy) Call(c, "OnEnable");
                }
            return original is GameObject ? copy : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, isPrefab = true };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parent = copy.transform;
            }
            return copy;
        }
    }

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
        /// The screen size is fixed at 1280 by 800 in this stub, whereas Unity reports the real
        /// window or display size.
        /// </summary>
        public static int width = 1280;
        public static int height = 800;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.Log.Add(line);
            if (Engine.Echo) Console.WriteLine(line);
        }
        /// <summary>
        /// An error is logged as an ordinary line here, just as Log would write it, whereas Unity
        /// marks it as an error in its console and log.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
        /// <summary>Stand-in extra: true once Quit was called.</summary>
        public static bool isQuit { get; internal set; }
        public static void LoadLevel(string name) { Debug.Log("LoadLevel " + name); Engine.levelToLoad = name; }
        /// <summary>
        /// Quit only logs and sets isQuit here, and frames keep running, whereas a built Unity
        /// player shuts down.
        /// </summary>
        public static void Quit() { Debug.Log("Quit"); isQuit = true; }
        /// <summary>
        /// Opening a URL only logs it in this stub, whereas Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save does nothing and values live only in memory until the process ends (Engine.Reset
        /// leaves them in place), whereas Unity writes preferences to disk so they persist between
        /// runs.
        /// </summary>
        public static void Save() { }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key) { return GetString(key, string.Empty); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
    }
}
