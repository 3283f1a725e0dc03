// Stand-in for Unity's player loop (UnityEngine): holds the loaded scene's objects, runs frames
// (Start, Update, coroutines, timed destroys, level loads) and sends the scripts their messages.
// The host program (example/) registers the scenes' builders and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Holds the loaded scene's root objects and runs each frame in a fixed order: scene builders
    /// run with wake-ups held back, then Frame sends Start and Update, resumes due coroutines,
    /// applies timed destroys and only then swaps in a requested level.
    /// </summary>
    public static class Runtime
    {
        // Builders of the scenes, by build index; each creates its scene's objects.
        public static readonly List<Action> Scenes = new List<Action>();
        public static bool QuitRequested { get; internal set; }
        public static int LoadCount { get; private set; }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static int pendingLevel = -1;
        static bool loading;
        static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resume)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // A new run, as a freshly started player: saved prefs read back, then scene 0.
        public static void Start()
        {
            Time.time = 0f;
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            Input.Reset();
            QuitRequested = false;
            pendingLevel = -1;
            PlayerPrefs.Load();
            Load(0);
        }

        public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

        public static IEnumerable<GameObject> ActiveObjects()
        {
            return roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            return new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));
        }

        static List<MonoBehaviour> ActiveScripts()
        {
            return ActiveObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Load(int level)
        {
            foreach (GameObject g in roots) g.MarkDestroyed();
            roots.Clear();
            destroys.Clear();
            routines.Clear();
            Application.loadedLevel = level;
            loading = true;
            try { Scenes[level](); }
            finally { loading = false; }
            LoadCount++;
            foreach (MonoBehaviour script in ActiveScripts())
                if (!script.awake && script.gameObject.activeInHierarchy) Wake(script);
        }

        internal static void Wake(MonoBehaviour script)
        {
            if (loading) return;
            script.awake = true;
            Send(script, "Awake", null);
            if (script.enabled) Send(script, "OnEnable", null);
        }

        // An object became active in the hierarchy: Awake once, OnEnable each time.
        internal static void Activate(GameObject g)
        {
            if (loading) return;
            foreach (GameObject o in Tree(g).Where(o => o.activeInHierarchy).ToList())
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!script.awake) Wake(script);
                    else if (script.enabled) Send(script, "OnEnable", null);
                }
        }

        // Calls a script's message, private ones too; an error is printed and the run goes on.
        internal static void Send(MonoBehaviour script, string method, object value)
        {
            var key = (script.GetType(), method);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                m = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length <= 1);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Console.WriteLine("Error in " + key.Item1.Name + "." + method + ": " + e.InnerException.Message); }
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            float at = Time.time + t;
            // Called again and again, the earliest time wins.
            if (!destroys.TryGetValue(obj, out float was) || at < was) destroys[obj] = at;
        }

        // Runs a coroutine to its next yield; null resumes it in the next frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e) { Console.WriteLine("Error in coroutine of " + owner.GetType().Name + ": " + e.Message); return; }
            // Only WaitForSeconds sets a delay here; any other yielded value, a nested IEnumerator
            // included, resumes the routine next frame, whereas Unity waits for a yielded
            // IEnumerator to run to its end.
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0.001f;
            routines.Add((owner, routine, Time.time + wait));
        }

        // One frame of 0.02 s times Time.timeScale.
        public static void Frame()
        {
            // Every frame advances a fixed 0.02 s scaled by Time.timeScale, whereas Unity's
            // deltaTime follows the real length of each frame.
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            List<MonoBehaviour> scripts = ActiveScripts();
            foreach (MonoBehaviour s in scripts.Where(Runs).Where(s => !s.started))
            {
                s.started = true;
                Send(s, "Start", null);
            }
            // Frame sends only Start and Update, whereas Unity also sends FixedUpdate and
            // LateUpdate each frame.
            foreach (MonoBehaviour s in scripts.Where(s => s.started && Runs(s))) Send(s, "Update", null);
            var due = routines.Where(r => r.resume <= Time.time + 0.0001f).ToList();
            foreach (var r in due)
            {
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy) Resume(r.owner, r.routine);
            }
            Input.EndFrame();
            foreach (var d in destroys.Where(d => d.Value <= Time.time + 0.0001f).ToList())
            {
                destroys.Remove(d.Key);
                if (d.Key is GameObject g) Remove(g);
                else if (d.Key is Component c && c.gameObject) c.gameObject.components.Remove(c);
                d.Key.destroyed = true;
            }
            if (pendingLevel >= 0)
            {
                int level = pendingLevel;
                pendingLevel = -1;
                Load(level);
            }
        }

        static bool Runs(MonoBehaviour s) { return s && s.enabled && s.gameObject.activeInHierarchy; }

        static void Remove(GameObject g)
        {
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            else roots.Remove(g);
            g.MarkDestroyed();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
