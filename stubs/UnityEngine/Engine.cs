// Engine stand-in: the frame loop, messages, coroutines, destruction, cloning and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        internal static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();
        internal static object pendingScene;
        internal static bool inFrame;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<GameObject> Live() => objects.ToList().Where(g => g.activeInHierarchy);

        internal static IEnumerable<MonoBehaviour> Scripts() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        // Awake for every script of an active object that has not had it; outside a frame the host is
        // still building, so it waits for the next frame.
        internal static void Wake(GameObject root)
        {
            if (!inFrame) return;
            foreach (var t in root.transform.Tree())
                foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        mb.awoken = true;
                        Send(mb, "Awake");
                    }
        }

        internal static void WakeAll()
        {
            bool was = inFrame;
            inFrame = true;
            foreach (var g in objects.ToList().Where(g => g.transform.parent == null)) Wake(g);
            inFrame = was;
        }

        internal static void EnsureStarted(MonoBehaviour mb)
        {
            if (mb.started || !mb.awoken || !Runs(mb)) return;
            mb.started = true;
            Send(mb, "Start");
        }

        internal static void SendAll(string message)
        {
            foreach (var mb in Scripts())
            {
                EnsureStarted(mb);
                if (Runs(mb)) Send(mb, message);
            }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1)
                    .OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        // Calls a message by name, with or without its parameter; an exception is logged, as the engine does.
        internal static void Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (r is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { Host.Fail(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Host.Fail(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            c.resumeFrame = frame + 1;
            // Only WaitForSeconds waits here, counted in scaled time as in Unity. A yielded
            // Coroutine, a nested routine or any other instruction resumes on the next frame,
            // where Unity waits for it to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (coroutines.Contains(c) && frame >= c.resumeFrame && Time.time >= c.resumeAt) Step(c);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, Time.time + t));
        }

        internal static void DestroyDue()
        {
            foreach (var d in destroys.ToList())
                if (Time.time >= d.due)
                {
                    destroys.Remove(d);
                    DestroyNow(d.obj);
                }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.Tree().Reverse())
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components.ToList()) DestroyNow(c);
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(x => x.owner == c);
            }
            else obj.destroyed = true;
        }

        // Instantiate: clones the hierarchy with its scripts' fields; references inside it point at the clones.
        internal static T Clone<T>(T original, Transform parent, (Vector3 pos, Quaternion rot)? pose) where T : Object
        {
            var source = original is Component oc ? oc.gameObject : original as GameObject;
            if (source == null) return original;
            var map = new Dictionary<Object, Object>();
            bool was = inFrame;
            inFrame = false;
            var copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields(pair.Key, pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, false);
            if (pose != null) { copy.transform.position = pose.Value.pos; copy.transform.rotation = pose.Value.rot; }
            inFrame = was;
            if (copy.activeInHierarchy) Wake(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var g = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            g.SetActive(source.activeSelf);
            map[source] = g;
            var t = source.transform;
            if (t is RectTransform r)
            {
                var rt = g.AddComponent<RectTransform>();
                rt.sizeDelta = r.sizeDelta; rt.pivot = r.pivot;
            }
            g.transform.localPosition = t.localPosition;
            g.transform.localRotation = t.localRotation;
            g.transform.localScale = t.localScale;
            map[t] = g.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (var child in t.children.ToList()) CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.DeclaringType == typeof(MonoBehaviour)) continue;
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var m)) v = m;
                    else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                    {
                        var na = (Array)a.Clone();
                        for (int i = 0; i < na.Length; i++)
                            if (na.GetValue(i) is Object e && map.TryGetValue(e, out var me)) na.SetValue(me, i);
                        v = na;
                    }
                    f.SetValue(to, v);
                }
        }

        internal static void LoadScene(object scene)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.prefab).ToList()) DestroyNow(g);
            // An unregistered name or index gives an empty scene after every root has already been
            // destroyed, where Unity logs an error and keeps the current scene.
            var entry = scenes.FirstOrDefault(s => s.Key.Equals(scene) || s.Value.index.Equals(scene));
            SceneManagement.SceneManager.active = new SceneManagement.Scene
            {
                name = entry.Key ?? (scene as string ?? ""),
                buildIndex = entry.Key != null ? entry.Value.index : scene is int i ? i : -1
            };
            Physics.contacts.Clear();
            bool was = inFrame;
            inFrame = false;
            entry.Value.build?.Invoke();
            inFrame = was;
            WakeAll();
        }
    }

    /// <summary>
    /// The host's part, not the engine's API: what the engine's player does around the scripts. Tests and the
    /// example build objects, run frames, press keys and read what the scripts asked of the engine.
    /// </summary>
    public static class Host
    {
        public static float step = 0.02f;
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> AndroidCalls = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool QuitRequested;

        public static void Reset()
        {
            foreach (var g in Engine.objects.ToList()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            Engine.objects.Clear(); Engine.coroutines.Clear(); Engine.destroys.Clear(); Engine.scenes.Clear();
            Engine.pendingScene = null; Engine.frame = 0;
            Physics.contacts.Clear();
            Time.time = 0; Time.timeScale = 1; Time.deltaTime = 0; Time.unscaledDeltaTime = 0;
            Input.Clear();
            PlayerPrefs.values.Clear();
            SceneManagement.SceneManager.active = new SceneManagement.Scene { name = "", buildIndex = -1 };
            Screen.width = 800; Screen.height = 480;
            Random.rng = new System.Random(0);
            OpenedUrls.Clear(); AndroidCalls.Clear(); Errors.Clear(); QuitRequested = false;
        }

        /// <summary>One frame: Awake and Start, FixedUpdate and physics, Update, agents, coroutines, LateUpdate,
        /// OnGUI, then destruction and a requested scene load.</summary>
        public static void Frame()
        {
            Engine.inFrame = true;
            try
            {
                Engine.frame++;
                Time.unscaledDeltaTime = step;
                Time.deltaTime = step * Time.timeScale;
                Time.time += Time.deltaTime;
                Engine.WakeAll();
                foreach (var mb in Engine.Scripts()) Engine.EnsureStarted(mb);
                if (Time.timeScale > 0)
                {
                    // FixedUpdate and physics run exactly once a frame while the time scale is
                    // above 0, where Unity runs them as many times as its fixed time step fits
                    // into the frame.
                    Engine.SendAll("FixedUpdate");
                    Physics.Step();
                }
                Engine.SendAll("Update");
                AI.NavMeshAgent.Move();
                Engine.RunCoroutines();
                Engine.SendAll("LateUpdate");
                // OnGUI is called once a frame here; Unity calls it once per GUI event, several
                // times a frame.
                Engine.SendAll("OnGUI");
                Engine.DestroyDue();
                if (Engine.pendingScene != null)
                {
                    var s = Engine.pendingScene;
                    Engine.pendingScene = null;
                    Engine.LoadScene(s);
                }
            }
            finally
            {
                Engine.inFrame = false;
                Input.EndFrame();
            }
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Frames for this many seconds of real time; timeScale slows the scripts' time.</summary>
        public static void Run(float seconds) => Frames((int)Math.Ceiling(seconds / step - 1e-3));

        public static void RegisterScene(string name, int buildIndex, Action build) => Engine.scenes[name] = (buildIndex, build);

        /// <summary>Loads a scene at once, as the player does at launch.</summary>
        public static void LoadScene(string name) => Engine.LoadScene(name);

        /// <summary>Keeps an object out of the scene, as a prefab asset: only its clones run.</summary>
        public static GameObject Prefab(GameObject go) { go.prefab = true; return go; }

        public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void Release(KeyCode key) { Input.held.Remove(key); Input.up.Add(key); }
        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        public static void SetAcceleration(Vector3 value) => Input.acceleration = value;
        public static void SetPointer(Vector3 position) => Input.mousePosition = position;
        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        public static void DrawGizmos()
        {
            foreach (var mb in Engine.Scripts()) Engine.Send(mb, "OnDrawGizmos");
        }

        public static string State(Animator animator) => animator.state;
        public static string Clip(Animation animation) => animation.clip;

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Escape, F, J, K, M, Mouse0 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration { get; internal set; }
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// Only button 0 can be held, through Host.Press(KeyCode.Mouse0). Other buttons map past
        /// the defined keys and read false unless held the same way.
        /// </summary>
        public static bool GetMouseButton(int button) => held.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis that was never set reads 0, and a set value comes back without smoothing; Unity
        /// throws for an axis not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Clear() { held.Clear(); EndFrame(); axes.Clear(); acceleration = mousePosition = Vector3.zero; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are held in memory only and cleared by Host.Reset, where Unity keeps PlayerPrefs
        /// on disk between runs.
        /// </summary>
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
        public static string loadedLevelName => SceneManagement.SceneManager.active.name;
        /// <summary>
        /// Only records the request, and the frames go on, where a built Unity player would quit.
        /// </summary>
        public static void Quit() => Host.QuitRequested = true;
        /// <summary>
        /// Only records the link; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Host.OpenedUrls.Add(url);
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 800;
        public static int height { get; internal set; } = 480;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        // A renderer stand-in: nothing is drawn and play is not paused.
        public static void Break() { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    // A device stand-in: calls into the platform's Java classes are recorded as "Class.method(args)".
    public class AndroidJavaObject
    {
        internal readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) => Record(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            // Nothing reaches Java here. A call asking for an AndroidJavaObject gets a new one
            // with the same class name, and any other type gets its default, such as null or 0.
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className) : default;
        }
        void Record(string methodName, object[] args) =>
            Host.AndroidCalls.Add(className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active = new Scene { name = "", buildIndex = -1 };
        public static Scene GetActiveScene() => active;
        // The load happens at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}
