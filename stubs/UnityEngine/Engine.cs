// Part of the engine stand-in (not the engine): the frame loop, time, input, invokes, coroutines,
// scene loading and resources. `Engine` is the stand-in's own host-facing class: a host builds scenes,
// prefabs and resources through it and steps frames, pressing keys and holding axes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Acts as the host-facing controller, with no Unity counterpart: it holds the scene, pending
    /// destroys, invokes and coroutines, and Step runs one frame of them. Time, Input, Application
    /// and Resources read its state.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        static readonly HashSet<string> keysPressed = new HashSet<string>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static int? pendingLevel;
        internal static bool BuildingPrefab, Loading;
        internal static object Return;
        internal static int Frame { get; private set; }

        class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static void Register(GameObject go) { if (go.inScene) objects.Add(go); }
        internal static List<GameObject> Objects() { return objects; }

        // Builds a prefab: objects made inside stay out of the running scene until instantiated.
        public static GameObject Prefab(Func<GameObject> build)
        {
            BuildingPrefab = true;
            try { return build(); }
            finally { BuildingPrefab = false; }
        }
        public static void AddResource(string path, Object asset) { resources[path] = asset; }
        internal static Object Resource(string path) { return resources.TryGetValue(path, out var r) ? r : null; }

        // Registers a level's builder under its index and name, for Application.LoadLevel.
        public static void AddLevel(int index, string name, Action build) { levels[index] = (name, build); }

        // Clears the running scene and input, and builds the level at once: Awake and OnEnable once all is built.
        public static void Load(int index)
        {
            foreach (var go in objects.ToArray()) Kill(go);
            objects.Clear(); destroys.Clear(); invokes.Clear(); coroutines.Clear();
            keysDown.Clear(); keysPressed.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].name;
            Loading = true;
            try { levels[index].build(); }
            finally { Loading = false; }
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) go.Activate();
        }
        public static void Reset()
        {
            Time.time = 0f; Time.timeScale = 1f; Time.deltaTime = 0f; Frame = 0;
            AudioListener.pause = false; AudioListener.volume = 1f;
            axes.Clear();
        }

        public static void Press(KeyCode key) { keysPressed.Add(key.ToString().ToLowerInvariant()); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        // Runs frames of dt until `seconds` of unscaled time have passed.
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += dt) Step(dt);
        }

        // One frame: Start, physics, Update, due invokes and coroutines, LateUpdate, end-of-frame destroys.
        public static void Step(float dt)
        {
            Frame++;
            keysDown.Clear();
            keysDown.UnionWith(keysPressed);
            keysPressed.Clear();
            // Time.deltaTime is dt times timeScale with no upper limit, while Unity caps it at
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            StartNew();
            Physics.Step();
            var live = StartNew();
            foreach (var mb in live) if (mb.started && Runs(mb)) mb.Call("Update");
            foreach (var inv in invokes.ToArray())
            {
                while (invokes.Contains(inv) && inv.due <= Time.time && !inv.owner.destroyed)
                {
                    if (inv.rate > 0f) inv.due += inv.rate; else invokes.Remove(inv);
                    inv.owner.Call(inv.method);
                }
                if (inv.owner.destroyed) invokes.Remove(inv);
            }
            foreach (var co in coroutines.ToArray()) if (coroutines.Contains(co)) Resume(co);
            foreach (var mb in live) if (mb.started && Runs(mb)) mb.Call("LateUpdate");
            foreach (var d in destroys.ToArray())
                if (d.time <= Time.time) { destroys.Remove(d); DestroyNow(d.obj); }
            if (pendingLevel.HasValue) { int level = pendingLevel.Value; pendingLevel = null; Load(level); }
        }

        // Start for the behaviours that have not had it, before physics and again for those physics made.
        static List<MonoBehaviour> StartNew()
        {
            var live = Behaviours();
            foreach (var mb in live)
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    if (mb.Call("Start") && Return is IEnumerator e) StartCoroutine(mb, e, null);
                }
            return live;
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabledField && mb.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components) if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        internal static void ScheduleDestroy(Object obj, float time) { destroys.Add((obj, time)); }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.inScene) go.Deactivate();
                go.transform.SetParent(null, false);
                Kill(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && mb.enabledField && mb.awoken && c.gameObject.activeInHierarchy) mb.Call("OnDisable");
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var c in go.components) { c.destroyed = true; Forget(c); }
            foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
        }

        static void Forget(Component c)
        {
            invokes.RemoveAll(i => i.owner == (object)c);
            coroutines.RemoveAll(co => co.owner == (object)c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = Time.time + time, rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == (object)owner && i.method == method);
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(i => i.owner == (object)owner && i.method == method);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            if (routine == null) return co;
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (var co in coroutines.ToArray())
                if (co.owner == (object)owner && (method == null || co.method == method))
                    Finish(co);
        }

        static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

        static void Resume(Coroutine co)
        {
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Finish(co); return; }
            if (co.frame == Frame || Time.time < co.waitUntil || (co.waitFor != null && !co.waitFor.done)) return;
            Advance(co);
        }

        static void Advance(Coroutine co)
        {
            co.frame = Frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e, co.owner, co.method); more = false; }
            if (!more) { Finish(co); return; }
            co.waitFor = null;
            co.waitUntil = 0f;
            var y = co.routine.Current;
            if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
            else if (y is Coroutine inner) co.waitFor = inner;
            else if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested, null);
        }

        internal static void Report(Exception e, MonoBehaviour where, string method)
        {
            Debug.LogError(e.GetType().Name + " in " + where.GetType().Name + "." + method + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void RequestLevel(int index)
        {
            if (levels.ContainsKey(index)) pendingLevel = index;
            else Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
        }
        internal static void RequestLevel(string name)
        {
            foreach (var level in levels) if (level.Value.name == name) { pendingLevel = level.Key; return; }
            Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal float waitUntil;
        internal int frame;
        internal Coroutine waitFor;
        internal bool done;
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        /// <summary>
        /// Key names are lowercased KeyCode names, so some differ from Unity's key strings: the
        /// left arrow is "leftarrow" here, not "left".
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key.ToString().ToLowerInvariant()); }
        /// <summary>
        /// An unknown key name gives false here, where Unity throws an ArgumentException.
        /// </summary>
        public static bool GetKeyDown(string key) { return Engine.keysDown.Contains(key.ToLowerInvariant()); }
        /// <summary>
        /// Returns the host's value exactly as set, with no smoothing, and 0 for an axis never set,
        /// where Unity throws for an axis not set up in the input manager.
        /// </summary>
        public static float GetAxis(string axisName) { return Engine.axes.TryGetValue(axisName, out var v) ? v : 0f; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
        public static void LoadLevel(string name) { Engine.RequestLevel(name); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Resource(path); }
        public static T Load<T>(string path) where T : Object { return Engine.Resource(path) as T; }
    }
}
