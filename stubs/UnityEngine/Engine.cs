// Stand-in for the Unity engine's player loop and scene, driven by the host (a test or the example):
// Frame runs one frame (Start, Update, coroutines, InvokeRepeating, then pending Destroy calls);
// Run runs frames for a span of game time; Prefab takes an object out of the scene as a prefab
// asset; Reset empties the scene, the clock and the in-process network for a new run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Networking;
using UnityEngine.Networking.Match;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // Game seconds that one frame lasts.
        internal const double frameTime = 0.1;
        // Exceptions thrown by scripts: logged and kept, and the frame goes on, as in Unity.
        public static readonly List<Exception> errors = new List<Exception>();

        internal static double now;
        internal static int frames;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static List<Routine> routines = new List<Routine>();
        internal static List<Repeat> repeats = new List<Repeat>();
        const double Eps = 1e-4;

        internal class Routine { public MonoBehaviour owner; public IEnumerator it; public double at; public int frame; }
        internal class Repeat { public MonoBehaviour owner; public string method; public double next; public double rate; }

        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            pendingDestroy.Clear();
            routines.Clear();
            repeats.Clear();
            errors.Clear();
            now = 0;
            frames = 0;
            Input.buttons.Clear();
            Application.loadedLevelName = "";
            Application.lastURL = null;
            SceneManager.Clear();
            NetworkServer.active = false;
            NetworkClient.active = false;
            NetworkMatch.Clear();
            NetworkDiscovery.Clear();
        }

        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            foreach (var t in go.GetComponentsInChildren<Transform>(true)) objects.Remove(t.gameObject);
            return go;
        }

        public static void Run(float seconds)
        {
            double end = now + Math.Round(seconds, 4);
            while ((frames == 0 ? now : now + frameTime) <= end + Eps) Frame();
        }

        /// <summary>
        /// Every frame moves the clock by exactly frameTime, and the only messages it sends are
        /// Start and Update. Unlike Unity, scripts never get Awake, OnEnable, FixedUpdate or
        /// LateUpdate, and frame length never varies.
        /// </summary>
        public static void Frame()
        {
            if (frames > 0) now += frameTime;
            frames++;
            var scripts = SceneObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in scripts)
            {
                if (Live(b) && b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            }
            foreach (var b in scripts) if (Live(b) && b.enabled && b.started) Call(b, "Update", null);
            foreach (var r in routines.ToList())
            {
                if (!Live(r.owner)) routines.Remove(r);
                else if (now + Eps >= r.at && frames >= r.frame) Step(r);
            }
            foreach (var rep in repeats.ToList())
            {
                if (rep.owner.destroyed) repeats.Remove(rep);
                else if (now + Eps >= rep.next)
                {
                    rep.next += rep.rate;
                    Call(rep.owner, rep.method, null);
                }
            }
            foreach (var p in pendingDestroy.ToList())
            {
                if (now + Eps >= p.Value)
                {
                    pendingDestroy.Remove(p);
                    DestroyNow(p.Key);
                }
            }
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => g.inScene).ToList(); }

        static bool Live(MonoBehaviour b) { return !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator it)
        {
            var r = new Routine { owner = owner, it = it };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frames + 1;
            // Anything yielded other than WaitForSeconds resumes the routine on the next frame,
            // and that includes a nested Coroutine or IEnumerator. Unity instead holds the outer
            // routine until a yielded coroutine has finished.
            r.at = r.it.Current is WaitForSeconds w ? now + Math.Round(w.seconds, 4) : 0;
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                foreach (var t in g.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                }
                if (g.transform.parentT != null) g.transform.parentT.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        // Destroys every object not kept by DontDestroyOnLoad; the host then creates the new scene's objects.
        internal static void LoadScene(string name)
        {
            foreach (var g in objects.Where(g => g.transform.parentT == null && !g.keep).ToList()) DestroyNow(g);
            Application.loadedLevelName = name;
            SceneManager.Loaded(name);
        }

        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        // Finds a script's message method by name, as Unity does, whatever its access.
        internal static object Call(Component target, string name, object arg)
        {
            string key = target.GetType().FullName + "." + name + (arg == null ? "" : "/1");
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == (arg == null ? 0 : 1));
                }
                methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(target, arg == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
