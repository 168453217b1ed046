// Stand-in for the Unity engine (UnityEngine): a plain object model so the scripts run; no renderer, no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The host's part of the engine: run frames, list objects, clear everything.</summary>
    public static class Host
    {
        /// <summary>One frame: Start calls due, Update, coroutines, LateUpdate, end-of-frame destroys; then input
        /// edges clear. An exception thrown by a script is rethrown once the frame is complete.</summary>
        public static void Step(float seconds)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            // Time.deltaTime is not capped by maximumDeltaTime as Unity caps it, so a long host
            // step passes through whole.
            Time.deltaTime = seconds * Time.timeScale;
            Time.t += Time.deltaTime;
            Time.ut += seconds;
            EngineCore.depth++;
            var all = new List<MonoBehaviour>();
            foreach (GameObject g in EngineCore.objects.ToArray())
            {
                foreach (Component c in g.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        all.Add(b);
                    }
                }
            }
            foreach (MonoBehaviour b in all)
            {
                if (b.isOn && !b.started && !b.destroyed)
                {
                    b.started = true;
                    if (EngineCore.Call(b, "Start") is IEnumerator e)
                    {
                        b.StartCoroutine(e);
                    }
                }
            }
            // Only Start, Update and LateUpdate are called in a frame; FixedUpdate, which Unity
            // also calls, never runs here.
            EngineCore.CallAll(all, "Update");
            foreach (MonoBehaviour b in all)
            {
                if (b.routines.Count > 0 && !b.destroyed && b.go.activeInHierarchy)
                {
                    foreach (Coroutine c in b.routines.ToArray())
                    {
                        if (!c.done && c.frame != Time.frameCount && Time.t >= c.until - 1e-6 && (c.waitFor == null || c.waitFor.done))
                        {
                            EngineCore.Advance(c);
                        }
                    }
                    b.routines.RemoveAll(c => c.done);
                }
            }
            EngineCore.CallAll(all, "LateUpdate");
            EngineCore.Flush();
            Input.EndFrame();
            EngineCore.depth--;
            EngineCore.Done();
        }

        /// <summary>Destroys everything (kept objects and prefabs too), forgets scenes, resets time, input, screen,
        /// and PlayerPrefs (to memory, empty).</summary>
        public static void Reset()
        {
            foreach (GameObject g in EngineCore.objects.ToArray())
            {
                if (g.transform.p is null)
                {
                    EngineCore.Kill(g);
                }
            }
            Resources.prefabs.Clear();
            SceneManagement.SceneManager.scenes.Clear();
            EngineCore.objects.Clear();
            EngineCore.held.Clear();
            EngineCore.doomed.Clear();
            EngineCore.errors.Clear();
            EngineCore.holding = EngineCore.depth = 0;
            Time.t = Time.ut = 0;
            Time.deltaTime = Time.unscaledDeltaTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
            Input.Reset();
            Screen.width = 480;
            Screen.height = 800;
            RenderSettings.fogStartDistance = 0f;
            RenderSettings.fogEndDistance = 300f;
            PlayerPrefs.FilePath = null;
            PlayerPrefs.DeleteAll();
        }

        /// <summary>Live root objects (scene and kept), in creation order.</summary>
        public static GameObject[] RootObjects() => EngineCore.objects.FindAll(g => g.transform.p is null).ToArray();
    }

    // Life cycle bookkeeping shared by the stand-in's classes.
    internal static class EngineCore
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> held = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<ExceptionDispatchInfo> errors = new List<ExceptionDispatchInfo>();
        internal static int holding, depth;
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        internal static void Add(GameObject g)
        {
            objects.Add(g);
            if (holding > 0)
            {
                g.held = true;
                held.Add(g);
            }
        }

        /// <summary>Objects made inside run wake (Awake/OnEnable) only after the outermost Hold returns.</summary>
        internal static void Hold(Action run)
        {
            holding++;
            try
            {
                run();
            }
            finally
            {
                if (--holding == 0)
                {
                    GameObject[] list = held.ToArray();
                    held.Clear();
                    Array.ForEach(list, g => g.held = false);
                    foreach (GameObject g in list)
                    {
                        Wake(g);
                    }
                }
            }
        }

        internal static bool Live(GameObject g) => !g.destroyed && !g.held && g.activeInHierarchy;

        internal static List<GameObject> Subtree(GameObject g, List<GameObject> list = null)
        {
            list = list ?? new List<GameObject>();
            list.Add(g);
            foreach (Transform k in g.transform.kids)
            {
                Subtree(k.gameObject, list);
            }
            return list;
        }

        /// <summary>Runs a change of activity or parent, then OnEnable/OnDisable where activeInHierarchy changed.</summary>
        internal static void Changing(GameObject g, Action change)
        {
            List<GameObject> sub = Subtree(g);
            bool[] was = sub.ConvertAll(Live).ToArray();
            change();
            for (int i = 0; i < sub.Count; i++)
            {
                bool now = Live(sub[i]);
                if (now && !was[i])
                {
                    Wake(sub[i]);
                }
                else if (!now && was[i])
                {
                    Sleep(sub[i]);
                }
            }
        }

        internal static void Wake(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    WakeOne(b);
                }
            }
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (b.destroyed || !Live(b.go))
            {
                return;
            }
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (!b.isOn && !b.destroyed && Live(b.go))
            {
                b.isOn = true;
                Call(b, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (b.isOn)
            {
                b.isOn = false;
                Call(b, "OnDisable");
            }
        }

        static void Sleep(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    b.StopAllCoroutines();
                    Disable(b);
                }
            }
        }

        /// <summary>Destroys at once: OnDisable, then OnDestroy for scripts that woke.</summary>
        internal static void Kill(Object o)
        {
            // A Transform is ignored silently; Unity logs an error when asked to destroy one.
            if (o.destroyed || o is Transform)
            {
                return;
            }
            if (o is GameObject g)
            {
                List<GameObject> sub = Subtree(g);
                sub.ForEach(Sleep);
                foreach (GameObject s in sub)
                {
                    foreach (Component c in s.components.ToArray())
                    {
                        if (c is MonoBehaviour b && b.awoken)
                        {
                            Call(b, "OnDestroy");
                        }
                        c.destroyed = true;
                    }
                    s.destroyed = true;
                    objects.Remove(s);
                    held.Remove(s);
                }
                g.transform.p?.kids.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    b.StopAllCoroutines();
                    Disable(b);
                    if (b.awoken)
                    {
                        Call(b, "OnDestroy");
                    }
                }
                c.go.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object[] list = doomed.ToArray();
                doomed.Clear();
                Array.ForEach(list, Kill);
            }
        }

        /// <summary>First method of that name with at most maxArgs parameters, most derived type first, private too.</summary>
        internal static MethodInfo Method(Type type, string name, int maxArgs)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxArgs)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        /// <summary>Calls a life-cycle method.</summary>
        internal static object Call(MonoBehaviour b, string name)
        {
            if (!cache.TryGetValue((b.GetType(), name), out MethodInfo m))
            {
                m = Method(b.GetType(), name, 0);
                cache[(b.GetType(), name)] = m;
            }
            return m == null ? null : Guard(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
        }

        // Script code runs here: as in Unity an exception does not stop the caller; it is kept and rethrown by
        // Done() when the host's own call (Step, LoadScene, AddComponent, SetActive...) is complete.
        static object Guard(Func<object> f)
        {
            depth++;
            try
            {
                return f();
            }
            catch (Exception e)
            {
                errors.Add(ExceptionDispatchInfo.Capture(e));
                return null;
            }
            finally
            {
                depth--;
            }
        }

        internal static void Done()
        {
            if (depth == 0 && errors.Count > 0)
            {
                ExceptionDispatchInfo first = errors[0];
                errors.GetRange(1, errors.Count - 1).ForEach(e => Console.Error.WriteLine(e.SourceException));
                errors.Clear();
                first.Throw();
            }
        }

        internal static void CallAll(List<MonoBehaviour> all, string name)
        {
            foreach (MonoBehaviour b in all)
            {
                if (b.isOn && b.started && !b.destroyed)
                {
                    Call(b, name);
                }
            }
        }

        internal static void Advance(Coroutine c)
        {
            c.frame = Time.frameCount;
            if (!(Guard(() => c.routine.MoveNext()) is true) || c.done)
            {
                c.done = true;
                return;
            }
            object y = c.routine.Current;
            c.until = y is WaitForSeconds w ? Time.t + w.seconds : 0;
            c.waitFor = y as Coroutine ?? (y is IEnumerator e2 ? c.owner.StartCoroutine(e2) : null);
        }
    }

    public static class Time
    {
        internal static double t, ut;

        /// <summary>The host's frame step times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        /// <summary>
        /// Not smoothed as in Unity: it is simply this frame's deltaTime.
        /// </summary>
        public static float smoothDeltaTime => deltaTime;
        /// <summary>
        /// Counts only the seconds passed to Host.Step, not wall-clock time as Unity's does.
        /// </summary>
        public static float realtimeSinceStartup => (float)ut;
        public static float timeScale { get; set; } = 1f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    /// <summary>The host presses and releases; Down/Up flags last until the end of the next Host.Step.</summary>
    public static class Input
    {
        static readonly bool[] hold = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Settable by the host; in Unity mousePosition is read-only and follows the real pointer.
        /// </summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButton(int button) => hold[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void PressMouse(int button) => hold[button] = down[button] = true;

        public static void ReleaseMouse(int button)
        {
            hold[button] = false;
            up[button] = true;
        }

        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            keys.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            Array.Clear(hold);
            mousePosition = Vector3.zero;
        }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public int fingerId;
        public Vector2 position, deltaPosition;
        public float deltaTime;
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here and put back to 480 by 800 on reset; Unity's Screen.width and height are
        /// read-only and report the actual window size.
        /// </summary>
        public static int width { get; set; } = 480;
        public static int height { get; set; } = 800;
    }

    public static class RenderSettings
    {
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

        /// <summary>A TextAsset from Resources/&lt;path&gt;.json or .txt beside the program, else a registered prefab, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                // Only these two extensions are tried; Unity also loads text assets from .bytes,
                // .xml, .csv and other text files.
                foreach (string ext in new[] { ".json", ".txt" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                    }
                }
            }
            if (prefabs.TryGetValue(path, out GameObject g) && !g.destroyed)
            {
                return systemTypeInstance.IsInstanceOfType(g) ? g : g.GetComponent(systemTypeInstance);
            }
            return null;
        }

        /// <summary>Makes a prefab built inactive (so no Awake ran) an asset: out of the scene, never woken, kept
        /// through scene loads, marked active as a saved prefab is.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            prefab.transform.p?.kids.Remove(prefab.transform);
            prefab.transform.p = null;
            foreach (GameObject g in EngineCore.Subtree(prefab))
            {
                g.asset = true;
                EngineCore.objects.Remove(g);
                EngineCore.held.Remove(g);
            }
            prefab.self = true;
            prefabs[path] = prefab;
        }
    }

    /// <summary>Values survive a restart when FilePath names a file (JSON); null keeps them in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string path;

        public static string FilePath
        {
            get => path;
            set
            {
                path = value;
                values.Clear();
                if (path != null && File.Exists(path))
                {
                    foreach (KeyValuePair<string, string> kv in JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)))
                    {
                        string v = kv.Value.Substring(1);
                        values[kv.Key] = kv.Value[0] == 'i' ? int.Parse(v, CultureInfo.InvariantCulture) : (object)v;
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }

        static void Set(string key, object value)
        {
            values[key] = value;
            // Every change is written to the file at once; Unity keeps changes in memory until
            // PlayerPrefs.Save or quit.
            Save();
        }

        static void Save()
        {
            if (path == null)
            {
                return;
            }
            var d = new Dictionary<string, string>();
            foreach (KeyValuePair<string, object> kv in values)
            {
                d[kv.Key] = (kv.Value is int ? "i" : "s") + Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
            }
            File.WriteAllText(path, JsonSerializer.Serialize(d));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        /// <summary>Host-only: the code that builds a scene as its file would hold it.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>At once: destroys every object not kept by DontDestroyOnLoad, then builds the scene; Awake/OnEnable
        /// of its objects run after the builder returns, in creation order.</summary>
        public static void LoadScene(string sceneName)
        {
            if (!scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
                return;
            }
            // Unlike Unity, which completes LoadScene in the next frame, here the old objects are
            // destroyed and the new ones awake before this call returns.
            EngineCore.Flush();
            foreach (GameObject g in Host.RootObjects())
            {
                if (!g.kept)
                {
                    EngineCore.Kill(g);
                }
            }
            EngineCore.Hold(build);
            EngineCore.Done();
        }
    }
}
