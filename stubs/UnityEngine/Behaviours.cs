// Stand-in for the Unity engine's Behaviour, MonoBehaviour, script life cycle, SendMessage and
// coroutines (own code, not Unity's).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives script life-cycle calls and coroutines for behaviours. Enabling or activating a
    /// behaviour goes through Life, which finds each message method by reflection, caches the
    /// lookup in Host.methods and reports any exception the method throws. StartCoroutine runs a
    /// routine's first step at once and leaves later steps to Host's frame loop.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool en = true;
        public bool enabled
        {
            get { return en; }
            set { if (en == value) return; en = value; (this as MonoBehaviour)?.EnabledChanged(); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, running;
        internal List<Coroutine> routines = new List<Coroutine>();

        internal void EnabledChanged()
        {
            if (!awoken || !go.activeInHierarchy) return;
            if (en && !running) { running = true; Life.Call(this, "OnEnable"); }
            else if (!en && running) { running = false; Life.Call(this, "OnDisable"); }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new ArgumentNullException(nameof(routine));
            if (!go.activeInHierarchy)
            {
                // Unity logs this refusal as an error; here it is only printed to standard output
                // and never reaches Host.Errors.
                Console.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, e = routine };
            routines.Add(c);
            Host.routines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines() { foreach (var c in routines.ToArray()) c.Stop(); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator e;
        internal bool done;
        internal int frame;
        internal double resumeAt;
        internal Coroutine waitFor;
        internal AsyncOperation op;

        internal bool Ready
        {
            get
            {
                return !done && frame != Time.frameCount && Host.now + 1e-5 >= resumeAt
                    && (waitFor == null || waitFor.done) && (op == null || op.isDone);
            }
        }

        internal void Step()
        {
            frame = Time.frameCount;
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception ex) { Host.Report(ex); more = false; }
            if (!more) { Stop(); return; }
            var y = e.Current;
            resumeAt = y is WaitForSeconds w ? Host.now + w.seconds : 0;
            op = y as AsyncOperation;
            waitFor = y as Coroutine ?? (y is IEnumerator nested ? owner.StartCoroutine(nested) : null);
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
            Host.routines.Remove(this);
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal double start;
        internal bool finished;
        public bool isDone { get { return finished; } }
    }

    // The life-cycle dispatcher: Awake/OnEnable/OnDisable/OnDestroy and messages, all guarded.
    static class Life
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Method(Type type, string name)
        {
            var key = (type, name);
            if (Host.methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, Any, null, Type.EmptyTypes, null);
            Host.methods[key] = m;
            return m;
        }

        internal static void Call(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, null);
                // Any message method that returns an IEnumerator is started as a coroutine, Awake
                // included, while Unity cannot run Awake as a coroutine.
                if (r is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
            }
            catch (Exception ex) { Host.Report(ex); }
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.en && !mb.running && !mb.destroyed && mb.go.activeInHierarchy) { mb.running = true; Call(mb, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            if (mb.running) { mb.running = false; Call(mb, "OnDisable"); }
        }

        internal static void Propagate(GameObject g, bool was)
        {
            if (Host.loading || g.destroyed || was == g.activeInHierarchy) return;
            if (was) DeactivateTree(g); else ActivateTree(g);
        }

        internal static void ActivateTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb && g.activeInHierarchy) Activate(mb);
            foreach (var k in g.transform.kids.ToArray())
                if (k.go.activeInHierarchy) ActivateTree(k.go);
        }

        internal static void DeactivateTree(GameObject g)
        {
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour mb) Deactivate(mb);
            foreach (var k in g.transform.kids.ToArray())
                if (k.go.active) DeactivateTree(k.go);
        }

        internal static void Send(GameObject g, string method, object value, bool hasValue)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                MethodInfo zero = null, one = null;
                for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(Any))
                    {
                        if (m.Name != method) continue;
                        var ps = m.GetParameters();
                        if (ps.Length == 0 && zero == null) zero = m;
                        else if (ps.Length == 1 && one == null && hasValue
                            && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
                    }
                var target = one ?? zero;
                if (target == null) continue;
                try { target.Invoke(mb, target == one ? new[] { value } : null); }
                catch (Exception ex) { Host.Report(ex); }
            }
        }
    }
}
