// Stand-in for the Unity engine (not Unity's code): the player loop (Awake, Start, FixedUpdate,
// Update, coroutines, destroys), scene loading, cloning, and the static services the scripts read
// (Time, Input, Screen, Application, Debug, SystemInfo, Cursor, SceneManager).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: the player builds scenes and runs frames through it.</summary>
    public static class Host
    {
        public const float FrameTime = 1f / 60f;
        const float FixedStep = 0.02f;
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<float, Object>> destroys = new List<KeyValuePair<float, Object>>();
        static readonly List<KeyValuePair<float, Action>> timers = new List<KeyValuePair<float, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static bool building;
        static string pendingScene;
        static float fixedTime;

        /// <summary>Builds the objects of a named scene; set by the player.</summary>
        public static Action<string> SceneBuilder;
        public static bool QuitRequested { get; private set; }

        internal static void Register(GameObject g) { objects.Add(g); }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isPrefab).ToList(); }

        /// <summary>Marks an object as a prefab asset: kept out of the scene, used by Instantiate.</summary>
        public static T Prefab<T>(T root) where T : Object
        {
            GameObject g = root as GameObject ?? (root as Component).gameObject;
            g.isPrefab = true;
            return root;
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject g in objects.ToList())
                if (!g.transform.root.gameObject.keptAcrossScenes) DestroyNow(g);
            objects.RemoveAll(g => g.destroyed);
            Scene previous = SceneManager.active;
            SceneManager.active = new Scene(name, SceneManager.BuildIndex(name));
            building = true;
            try { SceneBuilder(name); }
            finally { building = false; }
            Pointer.PlaceCanvases();
            foreach (GameObject g in objects.ToList())
                if (!g.awoken && g.transform.parent == null && !g.isPrefab) Awaken(g);
            SceneManager.RaiseChanged(previous, SceneManager.active);
        }
        internal static void RequestScene(string name) { pendingScene = name; }
        internal static void Quit() { QuitRequested = true; }

        internal static void Awaken(GameObject g)
        {
            if (building || g.transform.root.gameObject.isPrefab) return;
            foreach (GameObject d in g.transform.SelfAndDescendants())
            {
                if (!d.activeInHierarchy) continue;
                d.awoken = true;
                foreach (Component c in d.components.ToList()) AwakeComponent(c);
            }
        }

        internal static void AwakeComponent(Component c)
        {
            if (building) return;
            c.OnAwake();
            MonoBehaviour m = c as MonoBehaviour;
            if (m == null || m.awakeCalled) return;
            m.awakeCalled = true;
            // Only Awake is called. Unity also calls OnEnable right after Awake on an active,
            // enabled script, which this stub never does.
            Call(m, "Awake");
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            string key = t.FullName + "::" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (Type b = t; b != null && m == null; b = b.BaseType)
                m = b.GetMethods(All | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[key] = m;
            return m;
        }

        internal static object Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            return m == null ? null : Call(c, m, null);
        }

        /// <summary>Runs a callback; an exception is logged and the loop goes on, as in Unity.</summary>
        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            try
            {
                object r = m.Invoke(c, args);
                if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, m.Name);
                return r;
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>())
                .Where(b => !b.destroyed).ToList();
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, pointer events, coroutines, destroys.</summary>
        public static void Frame()
        {
            // Game time moves by a fixed 1/60 s per frame, scaled by timeScale, not by the real
            // time between frames as in Unity.
            Time.frameTime = FrameTime * Time.timeScale;
            Time.time += Time.frameTime;
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.enabled && b.awakeCalled) { b.started = true; Call(b, "Start"); }
            Time.deltaTime = FixedStep;
            while (Time.timeScale > 0 && fixedTime + FixedStep <= Time.time)
            {
                fixedTime += FixedStep;
                foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Call(b, "FixedUpdate");
            }
            Time.deltaTime = Time.frameTime;
            // No LateUpdate pass follows Update here, unlike Unity's frame, so no script's
            // LateUpdate ever runs.
            foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started && !b.destroyed) Call(b, "Update");
            Pointer.Dispatch();
            RunTimers();
            StepCoroutines(false);
            StepCoroutines(true);
            Input.EndFrame();
            RunDestroys();
            if (pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
            if (QuitRequested)
                foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit");
        }

        // Timers: animator events, particle stops, Invoke.
        public static void After(float seconds, Action a) { timers.Add(new KeyValuePair<float, Action>(Time.time + seconds, a)); }
        internal static void Invoke(MonoBehaviour b, string name, float t) { After(t, () => { if (b) Call(b, name); }); }
        static void RunTimers()
        {
            foreach (var t in timers.Where(t => t.Key <= Time.time + 1e-4f).ToList())
            {
                timers.Remove(t);
                Guard(t.Value);
            }
        }

        // Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e, string name)
        {
            Coroutine c = new Coroutine { owner = owner, methodName = name };
            c.stack.Push(e);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == (object)owner && which(c)).ToList())
            {
                c.done = true;
                coroutines.Remove(c);
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                if ((c.waitingOn is WaitForEndOfFrame) != endOfFrame) continue;
                if (c.waitingOn is WaitForSeconds && Time.time + 1e-4f < c.resumeAt) continue;
                if (c.waitingOn is Coroutine && !((Coroutine)c.waitingOn).done) continue;
                if (c.waitingOn is AsyncOperation && !((AsyncOperation)c.waitingOn).isDone) continue;
                Step(c);
            }
        }

        static void Step(Coroutine c)
        {
            while (c.stack.Count > 0 && !c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
                c.waitingOn = y;
                if (y is WaitForSeconds) c.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }

        // Destroy
        internal static void ScheduleDestroy(Object o, float t) { destroys.Add(new KeyValuePair<float, Object>(Time.time + t, o)); }

        static void RunDestroys()
        {
            foreach (var d in destroys.Where(d => d.Key <= Time.time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                if (d.Value is GameObject) DestroyNow((GameObject)d.Value);
                else if (d.Value is Component && !d.Value.destroyed)
                {
                    Component c = (Component)d.Value;
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
                else d.Value.destroyed = true;
            }
            objects.RemoveAll(g => g.destroyed);
        }

        static void DestroyNow(GameObject g)
        {
            if (g.destroyed) return;
            foreach (GameObject d in g.transform.SelfAndDescendants().Reverse().ToList())
            {
                foreach (Component c in d.components)
                {
                    if (c is MonoBehaviour && ((MonoBehaviour)c).awakeCalled) Call(c, "OnDestroy");
                    c.destroyed = true;
                }
                d.destroyed = true;
                coroutines.RemoveAll(c => c.owner != null && c.owner.gameObject == d);
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
        }

        // Instantiate
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldPositionStays)
        {
            GameObject srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(srcRoot, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            copy.name = srcRoot.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays && position == null);
            if (position != null) copy.transform.position = position.Value;
            if (rotation != null) copy.transform.rotation = rotation.Value;
            if (!building && copy.activeInHierarchy) Awaken(copy);
            return original is GameObject ? (Object)copy : (Object)map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, src.transform is RectTransform);
            map[src] = g;
            g.tag = src.tag;
            g.layer = src.layer;
            g.activeSelfValue = src.activeSelfValue;
            map[src.transform] = g.transform;
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CopyTree(child.gameObject, map);
                cg.transform.parentValue = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            bool engine = src.GetType().Assembly == typeof(Host).Assembly;
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(All | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || f.IsInitOnly) continue;
                    bool engineField = f.DeclaringType.Assembly == typeof(Host).Assembly;
                    if (!engineField && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object m;
            if (map.TryGetValue(v, out m)) return m;
            if (v is Events.UnityEventBase) return ((Events.UnityEventBase)v).CloneWith(o => Remap(o, map));
            if (v is IList && v.GetType().IsGenericType)
            {
                IList list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object o in (IList)v) list.Add(Remap(o, map));
                return list;
            }
            if (v is Array && v.GetType().GetElementType().IsSubclassOf(typeof(Object)))
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            return v;
        }
    }

    public static class Time
    {
        internal static float frameTime;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>();
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
        /// <summary>The player presses a key or a button for the next frame.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void PressMouseButton(int button) { buttonsDown.Add(button); }
        internal static void EndFrame() { keysDown.Clear(); buttonsDown.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080, whatever the display, where Unity reports the actual window or
        /// screen resolution.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        public static string dataPath
        {
            get
            {
                string exe = System.Reflection.Assembly.GetEntryAssembly()?.Location ?? AppDomain.CurrentDomain.BaseDirectory;
                // Unity's standalone player names this folder after the executable, as name_Data.
                // Here it is always Player_Data, next to the entry assembly or the base directory.
                return System.IO.Path.GetDirectoryName(exe).Replace('\\', '/') + "/Player_Data";
            }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static void Quit() { Host.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message == null ? "Null" : message.ToString());
        }
        public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
    }

    public enum GraphicsDeviceType { Null }

    public static class SystemInfo
    {
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
        public static string processorType
        {
            get
            {
                try
                {
                    foreach (string l in System.IO.File.ReadAllLines("/proc/cpuinfo"))
                        if (l.StartsWith("model name")) return l.Substring(l.IndexOf(':') + 1).Trim();
                }
                catch (Exception) { }
                return Environment.ProcessorCount + " processors";
            }
        }
        /// <summary>No graphics device: the renderer is a stand-in.</summary>
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static GraphicsDeviceType graphicsDeviceType { get { return GraphicsDeviceType.Null; } }
        public static int systemMemorySize
        {
            get
            {
                try
                {
                    foreach (string l in System.IO.File.ReadAllLines("/proc/meminfo"))
                        if (l.StartsWith("MemTotal")) return (int)(long.Parse(l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);
                }
                catch (Exception) { }
                // Gives 0 when /proc/meminfo can't be read or has no MemTotal line, where Unity
                // reports the machine's memory in megabytes.
                return 0;
            }
        }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static Texture2D current { get; private set; }
        /// <summary>
        /// Only records the texture. The hotspot and mode are ignored and no cursor is shown,
        /// unlike Unity.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) { current = texture; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string sceneName;
        readonly int index;
        internal Scene(string name, int index) { sceneName = name; this.index = index; }
        public string name { get { return sceneName; } }
        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        internal static Scene active;
        static readonly string[] order = { "TitleScene", "GazeTestScene", "WordPadScene", "MainScene", "EasyScene" };
        internal static int BuildIndex(string name) { return Array.IndexOf(order, name); }

        public static event Events.UnityAction<Scene, Scene> activeSceneChanged;
        internal static void RaiseChanged(Scene a, Scene b)
        {
            if (activeSceneChanged != null) Host.Guard(() => activeSceneChanged(a, b));
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
        public static void LoadScene(int index) { Host.RequestScene(order[index]); }
        public static Scene GetActiveScene() { return active; }
    }
}
