// Stand-in for the Unity engine (UnityEngine): the frame loop, coroutines, scenes and the data folder that the
// Unity player would provide. Host is the engine's own side, driven by the start (src/Program.cs) and by tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame moves game time on by exactly this step, however much real time passes,
        /// where the Unity player's frame time follows the clock.
        /// </summary>
        public const float FRAME_TIME = 1f / 30f;

        internal static long next_serial;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroy_list = new List<Object>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Action> tickers = new List<Action>();
        static List<Action> posted = new List<Action>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending_scene;
        internal static double time;
        internal static long frame_count;
        static string data_path;

        // Exceptions thrown by the game's scripts, logged as Unity logs them; tests read them.
        public static readonly List<Exception> Errors = new List<Exception>();
        public static Action<string> Output = Console.WriteLine;
        public static event Action Resetting;

        // Called when a blank prefab (a `*_def` field) is made for a script, so that the start can state what the
        // scene's prefab holds: (the script, its field name, the prefab).
        public static Action<Component, string, GameObject> PrefabMade;

        public static string DataPath
        {
            get { return data_path; }
            set { data_path = value; Directory.CreateDirectory(value); }
        }

        public static void Log(string line) { Output(line); }
        public static void Post(Action a) { posted.Add(a); }
        public static void AddTicker(Action a) { tickers.Add(a); }
        public static void RegisterScene(string name, Action setup) { scenes[name] = setup; }

        // Drops every scene object and all engine state, so that a test can start the program afresh.
        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            roots.Clear(); behaviours.Clear(); unstarted.Clear(); colliders.Clear(); coroutines.Clear(); posted.Clear();
            destroy_list.Clear(); Errors.Clear();
            pending_scene = null;
            Input.Clear();
            if (Resetting != null) Resetting();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject g in roots.ToArray()) DestroyNow(g);
            scenes[name]();
        }

        internal static void ActivateScene(string name) { pending_scene = name; }

        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour)
            {
                behaviours.Add((MonoBehaviour)c);
                unstarted.Add((MonoBehaviour)c);
            }
            if (c is Collider2D) colliders.Add((Collider2D)c);
        }

        // One frame of game time: posted callbacks, Start, Update, coroutines, tweens, then pending destroys.
        public static void Frame()
        {
            List<Action> now = posted;
            posted = new List<Action>();
            foreach (Action a in now) Guard(a);
            StartNew();
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (!b.started || !Live(b)) continue;
                MethodInfo m = FindMethod(b.GetType(), "Update", 0);
                if (m != null) Call(b, m, null);
            }
            StartNew();
            foreach (Coroutine c in coroutines.ToArray()) c.Resume();
            coroutines.RemoveAll(c => c.done);
            foreach (Action a in tickers.ToArray()) Guard(a);
            StartNew();
            Input.EndFrame();
            FlushDestroys();
            frame_count++;
            time += FRAME_TIME;
            if (pending_scene != null)
            {
                string name = pending_scene;
                pending_scene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FRAME_TIME);
            for (int i = 0; i < frames; i++) Frame();
        }

        // Start for the scripts not started yet that are live now (a script of a prefab or a hidden object waits).
        static void StartNew()
        {
            bool again = true;
            while (again)
            {
                again = false;
                foreach (MonoBehaviour b in unstarted.ToArray())
                {
                    if (!Live(b)) continue;
                    b.started = true;
                    unstarted.Remove(b);
                    again = true;
                    MethodInfo m = FindMethod(b.GetType(), "Start", 0);
                    if (m == null) continue;
                    object r = Call(b, m, null);
                    if (r is IEnumerator) StartCoroutine(b, (IEnumerator)r, null);
                }
            }
        }

        static bool Live(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;
        }

        // OnApplicationPause(bool) to every script that has it, as the phone sends it.
        public static void SendPause(bool pause)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed || !b.gameObject.inScene) continue;
                MethodInfo m = FindMethod(b.GetType(), "OnApplicationPause", 1);
                if (m != null) Call(b, m, new object[] { pause });
            }
        }

        public static void FlushDestroys()
        {
            if (destroy_list.Count == 0) return;
            while (destroy_list.Count > 0)
            {
                Object[] list = destroy_list.ToArray();
                destroy_list.Clear();
                foreach (Object o in list) DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
            unstarted.RemoveAll(b => b.destroyed);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Transform) o = ((Transform)o).gameObject;
            if (o is Component)
            {
                o.destroyed = true;
                ((Component)o).gameObject.components.Remove((Component)o);
                return;
            }
            GameObject g = (GameObject)o;
            foreach (Transform child in g.transform.children.ToArray()) DestroyNow(child.gameObject);
            if (g.transform.parent_t != null) g.transform.parent_t.children.Remove(g.transform);
            roots.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                if (c is Collider2D) colliders.Remove((Collider2D)c);
            }
            g.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine(owner, routine, name);
            // Unity logs an error when a coroutine is started on an inactive object; here the
            // coroutine is only marked done, with nothing logged.
            if (routine == null || owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            c.Resume();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (Coroutine c in coroutines)
                if (c.owner == owner && c.name == name) c.done = true;
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> method_cache = new Dictionary<(Type, string, int), MethodInfo>();

        // A method by name as Unity finds it: any visibility, declared on the type or a base type.
        internal static MethodInfo FindMethod(Type type, string name, int param_count)
        {
            (Type, string, int) key = (type, name, param_count);
            MethodInfo found;
            if (method_cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == param_count && !m.IsAbstract) { found = m; break; }
            method_cache[key] = found;
            return found;
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " " + where);
        }

        // Converts a typed argument or a tween value to the parameter's type.
        internal static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            if (value is string && type != typeof(string))
            {
                string s = (string)value;
                if (type == typeof(int)) return int.Parse(s);
                if (type == typeof(float)) return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
                if (type == typeof(bool)) return bool.Parse(s);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return System.Convert.ChangeType(value, type);
            return value;
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        double resume_time;
        long resume_frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            this.owner = owner;
            this.name = name;
            if (routine != null) stack.Push(routine);
        }

        bool Ready()
        {
            if (Host.frame_count < resume_frame) return false;
            if (Host.time + 0.0001 < resume_time) return false;
            if (waiting is Coroutine) return ((Coroutine)waiting).done;
            if (waiting is AsyncOperation) return ((AsyncOperation)waiting).isDone;
            return true;
        }

        // Runs the routine on to its next yield, when what it waits for has come.
        internal void Resume()
        {
            if (done) return;
            if (owner.destroyed || !owner.gameObject.activeInHierarchy) { done = true; return; }
            if (!Ready()) return;
            waiting = null;
            while (true)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Host.Report(e); done = true; return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                // A yielded WWW is passed over at once, where Unity waits until its download has
                // finished.
                if (y is WWW) continue;
                waiting = y;
                // Every yield waits at least until the next frame, so a WaitForEndOfFrame resumes
                // in the next frame's coroutine pass, where Unity resumes it at the end of the
                // same frame.
                resume_frame = Host.frame_count + 1;
                resume_time = y is WaitForSeconds ? Host.time + ((WaitForSeconds)y).seconds : 0;
                return;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        bool activation = true;
        internal bool isDone;
        /// <summary>
        /// Progress is fixed at 0.9 whether or not the scene has been activated, where Unity's
        /// rises while the scene loads and reaches 1 when it is done.
        /// </summary>
        public float progress { get { return 0.9f; } }

        public bool allowSceneActivation
        {
            get { return activation; }
            set
            {
                activation = value;
                if (value && !isDone)
                {
                    // isDone turns true as soon as activation is allowed, before the scene is set
                    // up at the end of the current frame; in Unity it turns true only once the
                    // load has finished.
                    isDone = true;
                    Host.ActivateScene(scene);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load itself happens when activation is allowed (Host.RegisterScene holds each scene's setup).
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // Nothing is loaded until the caller sets allowSceneActivation to true, even though it
            // already reads true; Unity starts loading at once and activates the scene by itself
            // when activation is left allowed.
            return new AsyncOperation { scene = sceneName };
        }
    }
}
