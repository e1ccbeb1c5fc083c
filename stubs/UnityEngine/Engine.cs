// The engine's own part of the stand-in, which the game never calls: it keeps the scene's objects, runs
// the life cycle (Awake, OnEnable, Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, destroys)
// frame by frame, delivers messages by name, clones objects, loads the registered scene contents, and
// resets the world between tests. The example and the tests drive it: Step, SetKey, RegisterScene,
// RegisterPrefab, Build, LoadScene, Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every live object, behaviour, coroutine, Invoke timer and pending destroy in shared
    /// static lists that RunFrame walks in a fixed order: Start, FixedUpdate steps, Update,
    /// Invokes, coroutines, updaters, LateUpdate, end-of-frame coroutines, due destroys, then any
    /// pending scene load. Build and Instantiate raise buildDepth so that Awake and OnEnable wait
    /// in pendingAwake until the outermost build ends. Messages are found by reflection and cached
    /// per type, name and argument type. Every behaviour callback and coroutine step runs under a
    /// catch that logs its exception, so one failing script does not stop the frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>The length of one frame in seconds of real time.</summary>
        public static float FrameTime = 0.02f;
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Every logged line, "Type: message".</summary>
        public static readonly List<string> Logs = new List<string>();
        /// <summary>The logged errors and exceptions.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Writes each logged line to the console as well.</summary>
        public static bool Echo;

        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static string pendingScene;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        static readonly List<Action> updaters = new List<Action>(), resetters = new List<Action>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        static int assetDepth, buildDepth;
        static double fixedTime;
        static bool endOfFrame;
        const double Tolerance = 1e-5;

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float repeat;
        }

        // ---- the engine's part, driven by the example and the tests ----

        /// <summary>Runs frames of FrameTime (the last one shorter) until the seconds have passed.</summary>
        public static void Step(float seconds)
        {
            double left = seconds;
            while (left > 1e-9)
            {
                // No real time passes, because frames run back to back, and each one is exactly
                // FrameTime long except possibly the last, whereas Unity's deltaTime follows the
                // real clock. For example, Step(0.05f) with FrameTime 0.02 runs frames of 0.02,
                // 0.02 and 0.01.
                double dt = Math.Min(FrameTime, left);
                RunFrame(dt);
                left -= dt;
            }
        }

        /// <summary>Runs one frame of FrameTime.</summary>
        public static void Frame() { RunFrame(FrameTime); }

        /// <summary>Holds a key down (true) or lets it go (false) from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.held.Add(key);
            else Input.held.Remove(key);
        }

        /// <summary>Puts the mouse pointer at a screen position.</summary>
        public static void SetMouse(Vector3 position) { Input.mousePosition = position; }

        /// <summary>Clicks the immediate-mode GUI control with that text: OnGUI runs once, as for the mouse event.</summary>
        public static void ClickGUI(string text)
        {
            GUI.clicked = text;
            try { RunAll(Behaviours(), "OnGUI"); }
            finally { GUI.clicked = null; }
        }

        /// <summary>Delivers an input event (a mouse drag, a scroll) to every OnGUI as Event.current.</summary>
        public static void SendGUIEvent(Event e)
        {
            Event.current = e;
            try { RunAll(Behaviours(), "OnGUI"); }
            finally { Event.current = new Event(); }
        }

        /// <summary>Holds an input axis ("Vertical", "Horizontal", ...) at a value.</summary>
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }

        /// <summary>The objects a scene holds; they are built whenever that scene is loaded.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>A prefab, as the engine's assets hold it: built once, outside the scene, for Resources.Load(path).</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> build)
        {
            assetDepth++;
            try { return prefabs[path] = build(); }
            finally { assetDepth--; }
        }

        /// <summary>Builds objects as a scene load does: Awake and OnEnable run once all of them exist.</summary>
        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally { buildDepth--; }
            if (buildDepth == 0) FlushAwake();
        }

        /// <summary>Loads a scene now: objects not kept are destroyed, then the registered contents are built.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in Live())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            Application.loadedLevelName = name;
            if (scenes.TryGetValue(name, out Action build)) Build(build);
        }

        /// <summary>A library's work to run every frame after the coroutines (tweens, ...).</summary>
        public static void AddUpdater(Action update) { updaters.Add(update); }

        /// <summary>A library's state to clear on Reset.</summary>
        public static void AddResetter(Action reset) { resetters.Add(reset); }

        /// <summary>Drops every object without callbacks and clears time, input, saved prefs and files, logs and registrations.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) Forget(go);
            foreach (GameObject go in prefabs.Values) Forget(go);
            objects.Clear();
            prefabs.Clear();
            scenes.Clear();
            pendingAwake.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
            pendingScene = null;
            assetDepth = buildDepth = 0;
            fixedTime = 0;
            Time.timeField = Time.unscaledField = 0;
            Time.deltaField = Time.unscaledDeltaField = 0f;
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
            Time.frameCount = 0;
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Logs.Clear();
            Errors.Clear();
            Application.loadedLevelName = "";
            // The screen is fixed at 1280 by 720 and only changes when a test sets it, unlike
            // Unity, where Screen reports the real window or display size.
            Screen.width = 1280;
            Screen.height = 720;
            // Each process gets its own folder under the temp path, emptied on every Reset, unlike
            // Unity, where persistentDataPath is a per-application folder whose files outlive the
            // run.
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "persistentDataPath-" + Environment.ProcessId);
            if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
            // Unity seeds Random differently on each run; reseeding with 0 here gives every test
            // the same sequence of values.
            Random.InitState(0);
            foreach (Action reset in resetters) reset();
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Forget(child.gameObject);
        }

        // ---- the frame ----

        static void RunFrame(double dt)
        {
            Time.frameCount++;
            Time.unscaledDeltaField = (float)dt;
            Time.unscaledField += dt;
            Time.deltaField = (float)(dt * Time.timeScale);
            Time.timeField += dt * Time.timeScale;
            Input.BeginFrame();

            List<MonoBehaviour> behaviours = Behaviours();
            foreach (MonoBehaviour mb in behaviours)
            {
                if (mb.started || !Running(mb)) continue;
                mb.started = true;
                if (Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine, null);
            }
            // Fixed steps catch up with scaled time, and nothing limits them the way Unity's
            // Time.maximumDeltaTime does, so one long frame or a large timeScale runs as many
            // FixedUpdate passes as fit.
            while (fixedTime + Time.fixedDeltaTime <= Time.timeField + Tolerance)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.inFixedUpdate = true;
                try { RunAll(behaviours, "FixedUpdate"); }
                finally { Time.inFixedUpdate = false; }
            }
            RunAll(behaviours, "Update");
            RunInvokes();
            RunCoroutines();
            foreach (Action update in updaters.ToArray())
            {
                try { update(); }
                catch (Exception e) { Debug.LogException(e); }
            }
            RunAll(behaviours, "LateUpdate");
            endOfFrame = true;
            RunCoroutines();
            endOfFrame = false;
            foreach (KeyValuePair<Object, double> d in destroys.ToArray())
            {
                if (d.Value > Time.timeField + Tolerance) continue;
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
            return list;
        }

        static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.go.activeInHierarchy; }

        static void RunAll(List<MonoBehaviour> behaviours, string method)
        {
            foreach (MonoBehaviour mb in behaviours)
                if (mb.started && Running(mb)) Call(mb, method);
        }

        internal static List<GameObject> Live() { return new List<GameObject>(objects); }

        // ---- objects and the life cycle ----

        internal static void Register(GameObject go)
        {
            if (assetDepth > 0) go.isAsset = true;
            else objects.Add(go);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return ReplaceTransform(go, type);
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in req.types)
                    if (go.GetComponent(t) == null) AddComponent(go, t);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            if (c is MonoBehaviour mb && go.activeInHierarchy && !go.isAsset) Wake(mb);
            return c;
        }

        /// <summary>A RectTransform takes the place of the plain Transform, keeping its pose and family.</summary>
        static Transform ReplaceTransform(GameObject go, Type type)
        {
            Transform old = go.transform;
            if (type.IsInstanceOfType(old)) return old;
            Transform t = (Transform)Activator.CreateInstance(type, true);
            t.go = go;
            t.localPosition = old.localPosition;
            t.localRotation = old.localRotation;
            t.localScale = old.localScale;
            t.parentField = old.parentField;
            if (t.parentField != null) t.parentField.children[t.parentField.children.IndexOf(old)] = t;
            foreach (Transform child in old.children)
            {
                child.parentField = t;
                t.children.Add(child);
            }
            old.destroyed = true;
            go.components[0] = t;
            return t;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (buildDepth > 0) pendingAwake.Add(mb);
            else Awaken(mb);
        }

        static void FlushAwake()
        {
            MonoBehaviour[] list = pendingAwake.ToArray();
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in list)
                if (!mb.destroyed && mb.go.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Call(mb, "Awake");
            if (Running(mb)) Call(mb, "OnEnable");
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (!go.isAsset && was != go.activeInHierarchy) Propagate(go, !was);
        }

        static void Propagate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (!active)
                {
                    if (mb.awoken && mb.enabled) Call(mb, "OnDisable");
                    StopCoroutines(mb, co => true);
                }
                else if (!mb.awoken) Wake(mb);
                else if (mb.enabled) Call(mb, "OnEnable");
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && !mb.destroyed && mb.go.activeInHierarchy)
                Call(mb, mb.enabled ? "OnEnable" : "OnDisable");
        }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroys.Add(new KeyValuePair<Object, double>(obj, Time.timeField + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) DestroyObject(go);
            else if (obj is Transform) Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) DestroyComponent(c, c.go.activeInHierarchy);
            else obj.destroyed = true;
        }

        static void DestroyObject(GameObject go)
        {
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && active && mb.awoken && mb.enabled) Call(mb, "OnDisable");
            foreach (Transform child in go.transform.children.ToArray()) DestroyObject(child.gameObject);
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.awoken) Call(mb, "OnDestroy");
            foreach (Component c in go.components) Release(c);
            Transform parent = go.transform.parentField;
            if (parent != null) parent.children.Remove(go.transform);
            go.destroyed = true;
            objects.Remove(go);
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c is MonoBehaviour mb)
            {
                if (active && mb.awoken && mb.enabled) Call(mb, "OnDisable");
                if (mb.awoken) Call(mb, "OnDestroy");
            }
            Release(c);
            c.go.components.Remove(c);
        }

        static void Release(Component c)
        {
            c.destroyed = true;
            if (!(c is MonoBehaviour mb)) return;
            StopCoroutines(mb, co => true);
            invokes.RemoveAll(i => i.owner == mb);
        }

        // ---- messages ----

        /// <summary>A message with a value (arg: its type) goes to the one-parameter method that takes it, else
        /// to the one with none; a message without goes to the one with none, else to a one-parameter one.</summary>
        static MethodInfo FindMethod(Type type, string name, Type arg)
        {
            if (methods.TryGetValue((type, name, arg), out MethodInfo found)) return found;
            int best = 0;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || ps.Length > 1 || m.IsGenericMethodDefinition) continue;
                    int fit = Fit(ps.Length == 0 ? null : ps[0].ParameterType, arg);
                    if (fit > best)
                    {
                        best = fit;
                        found = m;
                    }
                }
            }
            return methods[(type, name, arg)] = found;
        }

        /// <summary>3: the best fit; 2: a fit with the value dropped or defaulted; 1: a parameter of another type.</summary>
        static int Fit(Type parameter, Type arg)
        {
            if (parameter == null) return arg == null ? 3 : 2;
            if (arg == null) return 2;
            bool takes = parameter.IsAssignableFrom(arg) || (arg == typeof(object) && !parameter.IsValueType);
            return takes ? 3 : 1;
        }

        /// <summary>Calls the method of that name with no parameter or with the value; an exception is logged.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value = null, bool withArg = false)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, withArg ? (value == null ? typeof(object) : value.GetType()) : null);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static bool Deliver(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || FindMethod(mb.GetType(), name, value == null ? null : value.GetType()) == null) continue;
                received = true;
                Call(mb, name, value, value != null);
            }
            return received;
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            invokes.Add(new Timer { owner = mb, method = method, at = Time.timeField + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.owner == mb && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Exists(i => i.owner == mb && (method == null || i.method == method)); }

        static void RunInvokes()
        {
            List<Timer> due = invokes.FindAll(i => i.at <= Time.timeField + Tolerance);
            due.Sort((a, b) => a.at.CompareTo(b.at));
            foreach (Timer timer in due)
            {
                if (!invokes.Contains(timer)) continue;
                if (timer.repeat > 0f) timer.at += timer.repeat;
                else invokes.Remove(timer);
                Call(timer.owner, timer.method);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = mb, root = routine, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
        {
            foreach (Coroutine co in coroutines.FindAll(c => c.owner == mb && which(c))) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitFor = y;
                co.waitFrame = endOfFrame ? Time.frameCount + 1 : Time.frameCount;
                if (y is WaitForSeconds w) co.waitUntil = Time.timeField + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            object y = co.waitFor;
            if (y is WaitForEndOfFrame) return endOfFrame && co.waitFrame <= Time.frameCount;
            if (endOfFrame) return false;
            if (y is Coroutine other) return other.done;
            if (y is WaitForSeconds) return Time.timeField + Tolerance >= co.waitUntil;
            return Time.frameCount > co.waitFrame;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && Ready(co)) Advance(co);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = original.CloneAsset();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            buildDepth++;
            try
            {
                GameObject clone = CloneTree(source, map);
                clone.name = source.name + "(Clone)";
                foreach (KeyValuePair<Object, Object> pair in map)
                    if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
                Transform t = clone.transform;
                if (parent != null) t.SetParent(parent, false);
                if (position.HasValue)
                {
                    t.position = position.Value;
                    t.rotation = rotation.Value;
                }
                else if (parent != null && worldSpace)
                {
                    t.position = source.transform.position;
                    t.rotation = source.transform.rotation;
                }
                foreach (Transform each in t.SelfAndDescendants())
                    if (each.gameObject.activeInHierarchy)
                        foreach (Component c in each.gameObject.components)
                            if (c is MonoBehaviour mb && !pendingAwake.Contains(mb)) pendingAwake.Add(mb);
                return map[original];
            }
            finally
            {
                buildDepth--;
                if (buildDepth == 0) FlushAwake();
            }
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject clone = new GameObject(source.name) { tag = source.tag, layer = source.layer, isStatic = source.isStatic, hideFlags = source.hideFlags };
            clone.activeField = source.activeSelf;
            ReplaceTransform(clone, source.transform.GetType());
            map[source] = clone;
            map[source.transform] = clone.transform;
            for (int i = 1; i < source.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(source.components[i].GetType(), true);
                c.go = clone;
                clone.components.Add(c);
                map[source.components[i]] = c;
            }
            foreach (Transform child in source.transform.children)
            {
                Transform t = CloneTree(child.gameObject, map).transform;
                t.parentField = clone.transform;
                clone.transform.children.Add(t);
            }
            return clone;
        }

        /// <summary>Copies what the engine serializes: a script's public and [SerializeField] fields, a stand-in's state.</summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.IsLiteral) continue;
                    if (!engine && ((!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType))) continue;
                    f.SetValue(target, CloneValue(f.GetValue(source), map, depth, engine));
                }
            }
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object CloneValue(object value, Dictionary<Object, Object> map, int depth, bool engine)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map, depth, engine), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value) copy.Add(CloneValue(item, map, depth, engine));
                return copy;
            }
            if (!Serializable(t)) return engine ? value : null;
            if (depth > 7) return null;
            object clone = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, clone, map, depth + 1);
            return clone;
        }

        // ---- logs ----

        internal static void AddLog(LogType type, object message)
        {
            string text = type + ": " + (message == null ? "Null" : message.ToString());
            Logs.Add(text);
            if (type == LogType.Error || type == LogType.Exception || type == LogType.Assert) Errors.Add(text);
            if (Echo) Console.WriteLine(text);
        }
    }
}
