// Stands in for the Unity engine's player: the headless frame loop with script lifecycle, Instantiate/Destroy, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double resumeAt;
        internal int yieldFrame;
        internal bool done;
    }

    public static class Player
    {
        class Pending { public Object obj; public double at; }

        public static string DataFolder = Env("GAME_DATA_DIR", "./gamedata");
        public static int ScreenWidth = ScreenSize(0), ScreenHeight = ScreenSize(1);
        public static string BaseUrl = Env("GAME_BASE_URL", "");
        public static float FrameTime = 1f / 30f;
        public static List<Exception> Exceptions = new List<Exception>();
        public static TextWriter Log = Console.Out;
        public static bool Quitting;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Pending> pending = new List<Pending>();
        static List<Action> nextFrame = new List<Action>();
        internal static double time;
        internal static int frameCount;
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static string Env(string n, string d) { string v = Environment.GetEnvironmentVariable(n); return string.IsNullOrEmpty(v) ? d : v; }
        static int ScreenSize(int i)
        {
            string[] p = Env("GAME_SCREEN", "640x960").Split('x');
            return int.Parse(p[i]);
        }

        // A prefab: a hierarchy outside the scene that only Instantiate copies bring to life.
        public static GameObject NewPrefab(string name) { GameObject g = new GameObject(name); g.prefab = true; return g; }

        public static List<GameObject> Roots
        {
            get { return objects.FindAll(g => !g.destroyed && !g.prefab && g.transform.parentT == null); }
        }

        // Runs a once at the start of the next frame (answers that come "later", e.g. from SDK stand-ins).
        public static void OnNextFrame(Action a) { nextFrame.Add(a); }

        // Seeds UnityEngine.Random (also read from env GAME_SEED at start) so runs repeat.
        public static void Seed(int seed) { Random.InitState(seed); }

        public static void RunFrames(int n) { for (int i = 0; i < n && !Quitting; i++) Frame(); }

        public static void Frame()
        {
            Input.BeginFrame();
            Action[] due = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action a in due)
            {
                try { a(); }
                catch (Exception e) { Report(a.Method.DeclaringType?.Name, "OnNextFrame", e); }
            }
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.started && b.on && !b.destroyed) { b.started = true; Call(b, "Start", null); }
            }
            n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && b.on && !b.destroyed) { Bind(b); if (b.updateFn != null) Run(b, "Update", b.updateFn); }
            }
            RunCoroutines(false);
            n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && b.on && !b.destroyed) { Bind(b); if (b.lateUpdateFn != null) Run(b, "LateUpdate", b.lateUpdateFn); }
            }
            n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (b.started && b.on && !b.destroyed) CallIf(b, "OnGUI");
            }
            RunCoroutines(true);
            RunDestroys();
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(g => g.destroyed);
            Input.EndFrame();
            time += FrameTime * Time.timeScale;
            frameCount++;
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.on && !b.destroyed && FindMethod(b.GetType(), "OnApplicationPause", 1) != null) Call(b, "OnApplicationPause", new object[] { paused });
        }

        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
        public static void SetTouch(Vector2 pos, TouchPhase phase) { Input.SetTouch(pos, phase); }
        public static void ClearTouch() { Input.touch = null; }

        public static void Reset()
        {
            foreach (GameObject g in Roots) if (!g.destroyed) DestroyNow(g);
            foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); pending.Clear(); nextFrame.Clear();
            Exceptions.Clear();
            time = 0; frameCount = 0; Time.timeScale = 1f; Quitting = false;
            Input.Clear();
            PlayerPrefs.data = null;
        }

        // ---- lifecycle ----
        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour b)) { if (c.go.activeInHierarchy) c.Activated(); return; }
            behaviours.Add(b);
            if (c.go.activeInHierarchy) { Awake(b); Enable(b); }
        }
        static void Awake(MonoBehaviour b) { if (b.awoken) return; b.awoken = true; CallIf(b, "Awake"); }
        internal static void Enable(MonoBehaviour b)
        {
            if (b.on || b.destroyed) return;
            b.on = true;
            CallIf(b, "OnEnable");
        }
        internal static void Disable(MonoBehaviour b)
        {
            if (!b.on) return;
            b.on = false;
            CallIf(b, "OnDisable");
        }
        // The active-in-hierarchy state of g's subtree has turned to 'now'.
        internal static void Propagate(GameObject g, bool now, bool top = true)
        {
            if (!top && !g.activeSelfFlag) return;
            foreach (Component c in g.components.ToArray())
            {
                if (c.destroyed) continue;
                if (!(c is MonoBehaviour b)) { if (now) c.Activated(); continue; }
                if (now) { Awake(b); Enable(b); }
                else { Disable(b); StopCoroutines(co => co.owner == b); }
            }
            foreach (Transform t in g.transform.children.ToArray()) Propagate(t.go, now, false);
        }

        internal static IEnumerable<Transform> Subtree(Transform t)
        {
            yield return t;
            foreach (Transform c in t.children.ToArray()) foreach (Transform d in Subtree(c)) yield return d;
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o, float t) { pending.Add(new Pending { obj = o, at = time + t }); }
        static void RunDestroys()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                List<Pending> due = pending.FindAll(p => p.at <= time);
                if (due.Count == 0) return;
                pending.RemoveAll(p => p.at <= time);
                foreach (Pending p in due) if (!p.obj.destroyed) DestroyNow(p.obj);
            }
        }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                List<Transform> all = new List<Transform>(Subtree(g.transform));
                foreach (Transform t in all)
                    foreach (Component c in t.go.components) if (c is MonoBehaviour b) Disable(b);
                foreach (Transform t in all)
                    foreach (Component c in t.go.components) if (c is MonoBehaviour b && b.awoken) CallIf(b, "OnDestroy");
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
                foreach (Transform t in all)
                {
                    foreach (Component c in t.go.components) c.destroyed = true;
                    t.go.destroyed = true;
                }
            }
            else if (o is Transform) { }
            else if (o is Component c)
            {
                if (c is MonoBehaviour b) { Disable(b); if (b.awoken) CallIf(b, "OnDestroy"); }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else o.destroyed = true;
        }

        // ---- instantiate ----
        internal static Object Clone(Object orig)
        {
            // For objects other than game objects and components, the copy is a plain
            // member-by-member copy: arrays and lists stay shared with the original, and the name
            // is kept. Unity's Instantiate copies through serialization and appends "(Clone)" to
            // the name.
            if (!(orig is GameObject) && !(orig is Component)) { return orig.CloneShallow(); }
            GameObject src = orig is GameObject og ? og : ((Component)orig).go;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            Transform ct = copy.transform;
            ct.localPosition = src.transform.position;
            ct.localRotation = src.transform.rotation;
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Value is Component c && !(c is Transform)) Remap(c, map);
            if (copy.activeInHierarchy) Propagate(copy, true);
            return map[orig];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name);
            g.activeSelfFlag = src.activeSelfFlag;
            g.layer = src.layer;
            g.transform.CopyLocal(src.transform);
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)c.CloneShallow();
                n.go = g;
                if (n is MonoBehaviour b)
                {
                    b.awoken = b.started = b.on = false;
                    b.updateFn = b.lateUpdateFn = null; b.fnsBound = false;
                    behaviours.Add(b);
                }
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform t in src.transform.children)
            {
                if (t.destroyed) continue;
                GameObject child = CloneTree(t.go, map);
                child.transform.parentT = g.transform;
                g.transform.children.Add(child.transform);
            }
            return g;
        }
        // Gives the copy its own arrays/lists and points references into the original hierarchy at the copies.
        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            // Every instance field is carried over, private and non-serialized ones too, since the
            // copy began as a member-by-member clone. Unity's Instantiate copies only serialized
            // fields, and the others start at their defaults. Only one-dimensional arrays and
            // generic lists get their Object elements remapped.
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out Object n)) f.SetValue(c, n); }
                    else if (v is Array a)
                    {
                        Array na = (Array)a.Clone();
                        if (a.Rank == 1)
                            for (int i = 0; i < na.Length; i++)
                                if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
                        f.SetValue(c, na);
                    }
                    else if (v is IList l && v.GetType().IsGenericType)
                    {
                        IList nl = (IList)Activator.CreateInstance(v.GetType());
                        foreach (object e in l) nl.Add(e is Object eo && map.TryGetValue(eo, out Object ne) ? ne : e);
                        f.SetValue(c, nl);
                    }
                }
            }
        }

        // ---- calling script methods ----
        internal static MethodInfo FindMethod(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
            return methods[key] = m;
        }
        static void Bind(MonoBehaviour b)
        {
            if (b.fnsBound) return;
            b.fnsBound = true;
            MethodInfo u = FindMethod(b.GetType(), "Update", 0), l = FindMethod(b.GetType(), "LateUpdate", 0);
            if (u != null) b.updateFn = () => Invoke(u, b, null);
            if (l != null) b.lateUpdateFn = () => Invoke(l, b, null);
        }
        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }
        static void Run(MonoBehaviour b, string what, Action a)
        {
            try { a(); }
            catch (Exception e) { Report(b.GetType().Name, what, e); }
        }
        internal static void Report(string source, string what, Exception e)
        {
            Exceptions.Add(e);
            string line = "";
            if (e.StackTrace != null) { string[] s = e.StackTrace.Split('\n'); line = s[0].Trim(); }
            Log.WriteLine("Exception in " + source + "." + what + ": " + e.GetType().Name + ": " + e.Message + (line.Length > 0 ? "\n  " + line : ""));
        }
        static void CallIf(MonoBehaviour b, string name) { if (FindMethod(b.GetType(), name, 0) != null) Call(b, name, null); }
        // Calls a script method (args null = none); an IEnumerator result is started as a coroutine.
        internal static bool Call(MonoBehaviour b, string name, object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), name, args == null ? 0 : args.Length);
            if (m == null) return false;
            try
            {
                object r = Invoke(m, b, args);
                if (r is IEnumerator e) StartCoroutine(b, e, name);
            }
            catch (Exception e) { Report(b.GetType().Name, name, e); }
            return true;
        }
        internal static bool Send(GameObject g, string name, object value)
        {
            bool any = false;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (value != null && FindMethod(b.GetType(), name, 1) != null) any |= Call(b, name, new[] { value });
                else if (FindMethod(b.GetType(), name, 0) != null) any |= Call(b, name, null);
                else if (FindMethod(b.GetType(), name, 1) != null) any |= Call(b, name, new object[] { null });
            }
            return any;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator e, string name)
        {
            if (e == null) return null;
            if (!b.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = b, methodName = name };
            co.stack.Push(e);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines) if (which(c)) c.done = true;
        }
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { co.done = true; Report(co.owner.GetType().Name, co.methodName ?? "Coroutine", e); return; }
                if (co.done) return;
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                object w = top.Current;
                if (w is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = w;
                co.yieldFrame = frameCount;
                if (w is WaitForSeconds s) co.resumeAt = time + s.seconds;
                return;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = coroutines[i];
                if (co.done) continue;
                if (co.owner.destroyed) { co.done = true; continue; }
                object w = co.wait;
                if ((w is WaitForEndOfFrame) != endOfFrame) continue;
                bool ready;
                if (w is WaitForSeconds) ready = time >= co.resumeAt - 1e-6;
                else if (w is WWW www) { www.Wait(); ready = true; }
                else if (w is Coroutine other) ready = other.done;
                else ready = endOfFrame || co.yieldFrame < frameCount;
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is a fixed step, FrameTime times timeScale (1/30 s at the defaults), and
        /// Player.time advances by the same amount each frame. Unity measures the real duration of
        /// the last frame instead.
        /// </summary>
        public static float deltaTime { get { return Player.FrameTime * timeScale; } }
        public static int frameCount { get { return Player.frameCount; } }
        public static float timeScale = 1f;
    }
}
