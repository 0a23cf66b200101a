// Stand-in for the Unity engine's player loop: lifecycle calls, Invoke, coroutines, triggers, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The host's side of the engine: it registers scene builders and advances game time.
    public static class Engine
    {
        public const float FrameLength = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> pendingDestroy = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal static bool loading;
        static int frameCount;

        class Timer { public object owner; public float due; public Action action; public bool cancelled; }
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;
        internal static AsyncOperation pendingLoad;

        public static string SceneName { get; private set; }

        public static void AddScene(string name, Action build) { scenes[name] = build; }

        // Advances game time by the given seconds, in whole frames of 1/30 s; at least one frame.
        public static void Advance(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameLength));
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            if (pendingScene != null) LoadNow();
            Time.deltaTime = FrameLength * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour mb in Live())
                if (!mb.started) { mb.started = true; Call(mb, "Start", null); }
            foreach (MonoBehaviour mb in Live())
                if (mb.started && !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update", null);

            // Trigger checks come after Update here. Unity runs its physics step and trigger
            // messages before Update in each frame.
            Physics();

            foreach (Timer t in timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).ToList())
            {
                timers.Remove(t);
                if (t.cancelled || (t.owner is Object o && o.destroyed)) continue;
                Safe(t.action);
            }

            foreach (Coroutine c in coroutines.Where(c => c.frame < frameCount && c.resumeAt <= Time.time).ToList())
            {
                coroutines.Remove(c);
                Step(c);
            }

            while (pendingDestroy.Count > 0)
            {
                GameObject go = pendingDestroy[0];
                pendingDestroy.RemoveAt(0);
                DestroyNow(go);
            }
        }

        static List<MonoBehaviour> Live()
        {
            return objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(mb => mb.enabled && mb.awoken).ToList();
        }

        // Scene loading: every object not kept by DontDestroyOnLoad goes, the builder makes the new
        // scene, then its active objects wake.
        static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList()) DestroyNow(go);
            touching.Clear();
            loading = true;
            int first = objects.Count;
            try { scenes[name](); }
            finally { loading = false; }
            SceneName = name;
            if (pendingLoad != null) { pendingLoad.isDone = true; pendingLoad.progress = 1f; pendingLoad = null; }
            foreach (GameObject go in objects.Skip(first).Where(o => o.transform.parent == null && o.activeSelf).ToList())
                Activate(go, true);
        }

        // Runs the callbacks of an object whose activeInHierarchy has just changed, and of its
        // active children.
        internal static void Activate(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (active) Awaken(c);
                else if (c is MonoBehaviour mb)
                {
                    if (mb.enabled && mb.awoken) Call(mb, "OnDisable", null);
                    foreach (Coroutine co in coroutines.Concat(running).Where(co => co.owner == mb)) co.stopped = true;
                    coroutines.RemoveAll(co => co.owner == mb);
                }
                else if (c is Animator anim && anim.enabled) anim.EnabledChanged(false);
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.selfActive) Activate(child.gameObject, active);
        }

        internal static void Awaken(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
                if (mb.enabled && mb.go.activeInHierarchy) Call(mb, "OnEnable", null);
            }
            else if (c is Animator anim && anim.enabled) anim.EnabledChanged(true);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Activate(go, false);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.transform.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // Every enabled BoxCollider2D pair on active objects whose boxes newly overlap gets
        // OnTriggerEnter2D on both sides, and on the nearest ancestor that holds a Rigidbody2D.
        static void Physics()
        {
            // Unlike Unity, a pair fires without any Rigidbody2D or isTrigger setting, and no
            // OnTriggerStay2D or OnTriggerExit2D is sent. A pair that separates and meets again
            // fires again.
            List<BoxCollider2D> all = objects.Where(o => !o.destroyed && o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(c => c.enabled).ToList();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].Overlaps(all[j])) now.Add((all[i], all[j]));
            touching.RemoveWhere(p => !now.Contains(p));
            foreach ((BoxCollider2D a, BoxCollider2D b) in now)
            {
                if (touching.Contains((a, b)) || !Live(a) || !Live(b)) continue;
                touching.Add((a, b));
                Trigger(a, b);
                if (Live(a) && Live(b)) Trigger(b, a);
            }
        }

        static bool Live(BoxCollider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        static void Trigger(BoxCollider2D to, BoxCollider2D other)
        {
            to.gameObject.SendMessage("OnTriggerEnter2D", other);
            if (to.GetComponent<Rigidbody2D>() != null) return;
            for (Transform t = to.transform.parent; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody2D>() != null) { t.gameObject.SendMessage("OnTriggerEnter2D", other); return; }
        }

        internal static void AddTimer(object owner, float delay, Action action)
        {
            timers.Add(new Timer { owner = owner, due = Time.time + delay, action = action });
        }

        internal static void CancelTimers(object owner)
        {
            foreach (Timer t in timers.Where(t => t.owner == owner)) t.cancelled = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, name = name, routine = routine };
            Step(c);
            return c;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled seconds.
        static void Step(Coroutine c)
        {
            if (c.stopped || c.owner.destroyed) return;
            bool more = false;
            running.Add(c);
            Safe(() => more = c.routine.MoveNext());
            running.Remove(c);
            if (!more || c.stopped) return;
            // Any other yielded value, such as a Coroutine returned by StartCoroutine, waits just
            // one frame here. Unity would wait until that coroutine ends.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.frame = frameCount;
            c.resumeAt = wait == null ? float.MinValue : Time.time + wait.seconds;
            coroutines.Add(c);
        }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        // Calls a script's method by name; its exceptions are written to standard error.
        internal static void Call(MonoBehaviour mb, string name, object value)
        {
            if (Find(mb.GetType(), name) == null) return;
            Safe(() => Invoke(mb, name, value));
        }

        internal static object Invoke(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null) throw new MissingMethodException(mb.GetType().Name, name);
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        internal static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace); }
        }
    }
}
