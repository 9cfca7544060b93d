// Stand-in for the Unity engine's player loop and scene loading (own code, not Unity's): the host
// (example/ or the tests) registers scene builders, loads scenes and runs frames through this class.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the live objects, components, behaviours and coroutines in shared static lists and
    /// runs one frame per RunFrame call. Each frame runs, in order, the scene loads that have
    /// waited LoadDelay, Start, Update, coroutine steps, LateUpdate and then the destroys queued
    /// during the frame. LoadScene destroys the current root objects at once and builds the new
    /// scene with activation held back by the loading flag, then wakes the new behaviours. Report
    /// adds each caught exception to Errors and prints it.
    /// </summary>
    public static class Host
    {
        internal static int lastId;
        internal static double now;
        internal static bool loading;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Object> doomed = new List<Object>();
        internal static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static List<(int index, AsyncOperation op)> loads = new List<(int, AsyncOperation)>();
        static List<string> errors = new List<string>();
        static float loadDelay = 0.5f;

        public static bool QuitRequested { get; set; }
        public static float LoadDelay { get { return loadDelay; } set { loadDelay = value; } }
        public static List<string> Errors { get { return errors; } }
        public static IReadOnlyList<GameObject> AllObjects { get { return objects.AsReadOnly(); } }

        public static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.comps) c.destroyed = true; }
            objects.Clear(); components.Clear(); behaviours.Clear(); routines.Clear(); doomed.Clear();
            scenes.Clear(); loads.Clear(); errors.Clear();
            loading = false;
            now = 0;
            Time.Reset();
            Input.Reset();
            Screen.Reset();
            PlayerPrefs.DeleteAll();
            Shader.shaders.Clear();
            QuitRequested = false;
        }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        public static void LoadScene(int buildIndex)
        {
            if (!scenes.TryGetValue(buildIndex, out var build)) throw new ArgumentException("No scene registered for build index " + buildIndex);
            // The scene switches within this call, while Unity's single-mode scene load completes
            // in the next frame.
            foreach (var g in objects.ToArray()) if (g.transform.par == null) DestroyNow(g);
            doomed.Clear();
            int first = behaviours.Count;
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (var mb in behaviours.GetRange(first, behaviours.Count - first).ToArray())
                if (!mb.destroyed && mb.go.activeInHierarchy) Life.Activate(mb);
        }

        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            // A queued load finishes after LoadDelay seconds of summed frame time, whatever the
            // scene, rather than after any real loading work as in Unity.
            foreach (var l in loads.ToArray())
                if (now + 1e-5 >= l.op.start + LoadDelay)
                {
                    loads.Remove(l);
                    LoadScene(l.index);
                    l.op.finished = true;
                }
            // No FixedUpdate is called, although Time.fixedDeltaTime exists, while Unity's loop
            // calls FixedUpdate on its fixed timestep.
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && Live(mb)) { mb.started = true; Life.Call(mb, "Start"); }
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Life.Call(mb, "Update");
            foreach (var c in routines.ToArray())
                if (c.Ready) c.Step();
            foreach (var mb in behaviours.ToArray())
                if (mb.started && Live(mb)) Life.Call(mb, "LateUpdate");
            while (doomed.Count > 0)
            {
                var batch = doomed.ToArray();
                doomed.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            Input.EndFrame();
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.awoken && mb.en && mb.go.activeInHierarchy; }

        internal static AsyncOperation QueueLoad(int buildIndex)
        {
            if (!scenes.ContainsKey(buildIndex)) throw new ArgumentException("No scene registered for build index " + buildIndex);
            var op = new AsyncOperation { start = now };
            loads.Add((buildIndex, op));
            return op;
        }

        internal static void Register(Component c)
        {
            components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
        }

        internal static void QueueDestroy(Object o)
        {
            if ((object)o == null || o.destroyed || doomed.Contains(o)) return;
            if (o is Transform) { Console.WriteLine("Destroying the transform component is not allowed."); return; }
            doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                var tree = new List<GameObject>();
                Collect(g, tree);
                foreach (var x in tree) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb) Life.Deactivate(mb);
                foreach (var x in tree) foreach (var c in x.comps.ToArray()) if (c is MonoBehaviour mb && mb.awoken) Life.Call(mb, "OnDestroy");
                g.transform.par?.kids.Remove(g.transform);
                g.transform.par = null;
                var gone = new HashSet<object>(ReferenceEqualityComparer.Instance);
                foreach (var x in tree)
                {
                    x.destroyed = true;
                    gone.Add(x);
                    foreach (var c in x.comps) { c.destroyed = true; gone.Add(c); if (c is MonoBehaviour mb) StopAll(mb); }
                }
                objects.RemoveAll(gone.Contains);
                components.RemoveAll(gone.Contains);
                behaviours.RemoveAll(gone.Contains);
            }
            else if (o is Component c)
            {
                if (c is MonoBehaviour mb) { Life.Deactivate(mb); if (mb.awoken) Life.Call(mb, "OnDestroy"); }
                c.go.comps.Remove(c);
                Unregister(c);
            }
            else o.destroyed = true;
        }

        static void Collect(GameObject g, List<GameObject> tree)
        {
            tree.Add(g);
            foreach (var k in g.transform.kids) Collect(k.go, tree);
        }

        static void Unregister(Component c)
        {
            c.destroyed = true;
            components.Remove(c);
            if (c is MonoBehaviour mb) { behaviours.Remove(mb); StopAll(mb); }
        }

        static void StopAll(MonoBehaviour mb) { foreach (var r in mb.routines.ToArray()) r.Stop(); }

        internal static void Report(Exception ex)
        {
            while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            string msg = ex.GetType().Name + ": " + ex.Message;
            var frame = ScriptFrame(ex);
            if (frame != null) msg += " (at " + frame + ")";
            errors.Add(msg);
            Console.WriteLine("Exception: " + msg);
        }

        static string ScriptFrame(Exception ex)
        {
            var own = typeof(Host).Assembly;
            foreach (var f in new StackTrace(ex, true).GetFrames())
            {
                var m = f.GetMethod();
                var t = m?.DeclaringType;
                if (t == null || t.Assembly == own) continue;
                var asm = t.Assembly.GetName().Name;
                if (asm.StartsWith("System") || asm.StartsWith("Microsoft") || asm == "mscorlib" || asm == "netstandard") continue;
                string where = t.Name.StartsWith("<") && t.DeclaringType != null
                    ? t.DeclaringType.Name + "." + t.Name.Substring(1, Math.Max(0, t.Name.IndexOf('>') - 1))
                    : t.Name + "." + m.Name;
                var file = f.GetFileName();
                return file == null ? where : where + " in " + System.IO.Path.GetFileName(file) + ":" + f.GetFileLineNumber();
            }
            return null;
        }
    }
}
