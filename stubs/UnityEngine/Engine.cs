// Stand-in for the engine's player loop, written from the game's calls: lifecycle messages by name,
// frames, coroutines, destruction, Instantiate with reference re-pointing, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string pendingScene;
        static bool loading;
        static int frame;

        /// <summary>Where Debug.Log, sounds and scene changes are printed.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Exceptions thrown by the game's callbacks, logged as the engine would.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ActiveScene { get; private set; }
        public static int SceneLoads { get; private set; }

        public static void RegisterScene(string name, Action setup) => scenes[name] = setup;

        internal static void Log(string line) => Output.WriteLine(line);

        // ---------- lifecycle ----------
        static MethodInfo Find(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static bool Send(Component c, string name, params object[] args)
        {
            var m = Find(c.GetType(), name, args.Length);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(c, args);
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }

        internal static void Report(Exception ex)
        {
            Errors.Add(ex);
            Console.Error.WriteLine("error: " + ex);
        }

        internal static void InitDefaults(Component c) => Serialization.FillEmpty(c);

        internal static void Activate(Component c)
        {
            if (loading || c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "OnEnable");
            }
            c.OnEngineEnable();
        }

        static void Deactivate(Component c)
        {
            coroutines.RemoveAll(r => r.owner == (object)c);
            c.OnEngineDisable();
            if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Send(mb, "OnDisable");
        }

        static IEnumerable<GameObject> Subtree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var g in Subtree(child.gameObject)) yield return g;
        }

        internal static bool suspend;
        internal static void RefreshActive(GameObject root)
        {
            if (loading || suspend) return;
            foreach (var g in Subtree(root))
            {
                bool now = g.activeInHierarchy && !g.destroyed;
                if (now == g.activeHandled) continue;
                g.activeHandled = now;
                foreach (var c in g.components.ToList())
                    if (now) Activate(c); else Deactivate(c);
            }
        }

        // ---------- queries ----------
        internal static Object FindAny(Type type) =>
            components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed && c.go.activeInHierarchy);

        /// <summary>The first active object of that name, as the host's commands address them.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && !g.destroyed && g.activeInHierarchy);
        /// <summary>Every live component of that type on an active object, in creation order.</summary>
        public static T[] All<T>() => components.Where(c => c is T && !c.destroyed && c.go.activeInHierarchy).Cast<T>().ToArray();

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Resume(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            co.lastFrame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Report(ex); more = false; }
            if (!more) { coroutines.Remove(co); return; }
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        // ---------- destruction ----------
        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target is Component c ? c.go : target as GameObject;
            while (g.transform.parent != null) g = g.transform.parent.gameObject;
            g.kept = true;
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject root)
            {
                var all = Subtree(root).ToList();
                foreach (var g in all)
                    foreach (var c in g.components.ToList())
                    {
                        if (g.activeHandled) Deactivate(c);
                        if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    }
                root.transform.m_Parent?.children.Remove(root.transform);
                root.transform.m_Parent = null;
                foreach (var g in all)
                {
                    g.destroyed = true;
                    g.activeHandled = false;
                    objects.Remove(g);
                    foreach (var c in g.components) { c.destroyed = true; components.Remove(c); }
                }
            }
            else if (obj is Component c)
            {
                if (c.go.activeHandled) Deactivate(c);
                if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                c.destroyed = true;
                c.go.components.Remove(c);
                components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---------- frames ----------
        /// <summary>Runs one frame of <paramref name="step"/> unscaled seconds.</summary>
        public static void Step(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.timeAsDouble += Time.deltaTime;
            Time.unscaledTimeAsDouble += step;
            Input.NextFrame();

            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && !mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, "Update");
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var co in coroutines.ToList())
                if (coroutines.Contains(co) && co.lastFrame != frame && Time.time >= co.resumeAt) Resume(co);
            foreach (var a in components.OfType<Animator>().ToList())
                if (!a.destroyed && a.isActiveAndEnabled) a.Step(Time.deltaTime);
            foreach (var c in components.ToList())
                if (c is MonoBehaviour mb && mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
            // Physics steps once per frame here, after LateUpdate and with the frame's own time
            // step, whereas Unity runs physics on a fixed time step before Update.
            Physics2D.Step();
            while (toDestroy.Count > 0)
            {
                var obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Destroys every object not kept, then runs the scene's registered setup.</summary>
        public static void LoadNow(string name)
        {
            if (!scenes.TryGetValue(name, out var setup)) throw new ArgumentException("scene not registered: " + name);
            Log("scene " + name);
            foreach (var g in objects.Where(g => g.transform.parent is null && !g.kept).ToList()) DestroyNow(g);
            ActiveScene = name;
            SceneLoads++;
            loading = true;
            try { setup(); }
            finally { loading = false; }
            foreach (var g in objects.ToList())
            {
                if (g.destroyed || g.activeHandled || !g.activeInHierarchy) continue;
                g.activeHandled = true;
                foreach (var c in g.components.ToList()) Activate(c);
            }
        }

        /// <summary>Destroys everything, kept objects too, and resets time; for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var g in objects.Where(g => g.transform.parent is null).ToList()) DestroyNow(g);
            toDestroy.Clear();
            coroutines.Clear();
            DG.Tweening.DOTween.Clear();
            Physics2D.Clear();
            Errors.Clear();
            pendingScene = null;
            Time.timeAsDouble = Time.unscaledTimeAsDouble = 0;
            Time.timeScale = 1;
            Input.SetMouse(Vector3.zero, false);
        }

        // ---------- instantiate ----------
        internal static T Instantiate<T>(T original, Transform parent, bool worldPosition, Vector3 position) where T : Object
        {
            var source = original is Component oc ? oc.go : original as GameObject;
            if (source is null) throw new ArgumentException("Instantiate takes a GameObject or a component");
            var map = new Dictionary<Object, Object>();
            suspend = true;
            GameObject root;
            try
            {
                root = CloneTree(source, map);
                root.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) Serialization.Copy(from, (Component)pair.Value, map);
                root.transform.SetParent(parent, false);
                if (parent is null || worldPosition) root.transform.position = worldPosition ? position : source.transform.position;
            }
            finally { suspend = false; }
            RefreshActive(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, src.transform.GetType()) { tag = src.tag, layer = src.layer };
            if (!src.activeSelf) g.SetActive(false);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components)
                if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static double timeAsDouble, unscaledTimeAsDouble;
        public static float time => (float)timeAsDouble;
        public static float unscaledTime => (float)unscaledTimeAsDouble;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        /// <summary>
        /// LogError prints to the same output as Log, with nothing marking it as an error, whereas
        /// Unity records it as an error entry.
        /// </summary>
        public static void LogError(object message) => Engine.Log(message?.ToString());
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// The path here comes from the PERSISTENT_DATA_PATH environment variable, or else a save
        /// folder under the current directory, created on each read; Unity gives a per-user,
        /// per-platform folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static event Action quitting;
        /// <summary>
        /// Quit only logs and raises quitting, and the program keeps running, whereas a Unity
        /// player shuts down.
        /// </summary>
        public static void Quit()
        {
            Engine.Log("quit");
            quitting?.Invoke();
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>Scene setup registers an asset under a path.</summary>
        public static void Register(string path, Object asset) => assets[path] = asset;
        public static T Load<T>(string path) where T : Object
        {
            if (!assets.TryGetValue(path, out var asset)) return null;
            if (asset is GameObject g && typeof(Component).IsAssignableFrom(typeof(T))) return g.GetComponent<T>();
            return asset as T;
        }
    }

    public static class Gizmos
    {
        /// <summary>
        /// These draw nothing in this stub; in Unity they draw in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
    }
}
