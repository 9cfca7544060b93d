// Stand-in for the Unity engine's Object, GameObject and Component (own code, not Unity's):
// null-like destroyed objects, components, tags, activation, Find, SendMessage and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal int id = ++Host.lastId;
        string objName = "";

        public virtual string name { get { return objName; } set { objName = value; } }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Dead(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && destroyed; }
        public override int GetHashCode() { return id; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }
        public static void Destroy(Object obj) { Host.QueueDestroy(obj); }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal bool active = true;
        string objTag = "Untagged";
        readonly Transform tr;

        public GameObject(string name)
        {
            this.name = name;
            tr = new Transform();
            tr.go = this;
            comps.Add(tr);
            Host.objects.Add(this);
        }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is accepted as a tag, and null becomes "Untagged", unlike Unity, which throws
        /// when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get { return objTag; } set { objTag = value ?? "Untagged"; } }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.par == null || tr.par.go.activeInHierarchy); } }
        public bool CompareTag(string t) { return objTag == t; }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Life.Propagate(this, was);
        }

        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            foreach (var c in comps) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in comps) if (c is T t) r.Add(t);
            return r.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type == typeof(Transform) || type.IsAbstract)
                throw new ArgumentException("AddComponent: cannot add " + type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            comps.Add(c);
            Host.Register(c);
            SerializationDefaults(c);
            if (c is MonoBehaviour mb && !Host.loading && activeInHierarchy) Life.Activate(mb);
            return c;
        }

        // Like the inspector: serialized string / array / List<T> fields are never null.
        static void SerializationDefaults(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)) continue;
                    if (f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        public void SendMessage(string methodName) { Life.Send(this, methodName, null, false); }
        public void SendMessage(string methodName, object value) { Life.Send(this, methodName, value, true); }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (var g in Host.objects) if (g.name == name && g.activeInHierarchy) return g;
                return null;
            }
            var segs = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
            if (segs.Length == 0) return null;
            foreach (var g in Host.objects)
            {
                if (g.name != segs[0] || !g.activeInHierarchy || (name[0] == '/' && g.tr.par != null)) continue;
                var hit = Walk(g.tr, segs, 1);
                if (hit != null) return hit.go;
            }
            return null;
        }
        static Transform Walk(Transform t, string[] segs, int i)
        {
            if (i == segs.Length) return t;
            foreach (var k in t.kids)
                if (k.go.active && k.name == segs[i])
                {
                    var r = Walk(k, segs, i + 1);
                    if (r != null) return r;
                }
            return null;
        }

        /// <summary>
        /// A tag that is not defined just gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var g in Host.objects) if (g.objTag == tag && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var r = new List<GameObject>();
            foreach (var g in Host.objects) if (g.objTag == tag && g.activeInHierarchy) r.Add(g);
            return r.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string t) { return go.CompareTag(t); }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    // Instantiate: copies a GameObject hierarchy, remapping references that point inside it.
    static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original)
        {
            if ((object)original == null || original.destroyed) throw new ArgumentException("Instantiate: the object to copy is null");
            if (original is Material m) return new Material(m) { name = m.name + "(Clone)" };
            var src = original as GameObject ?? (original as Component)?.go;
            // Objects other than a GameObject, a Component or a Material throw here, unlike Unity,
            // which can copy any Object, such as a ScriptableObject.
            if (src == null) throw new ArgumentException("Instantiate: cannot copy " + original.GetType());
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = Copy(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            if (!Host.loading && root.activeInHierarchy) Life.ActivateTree(root);
            return (Object)map[original];
        }

        static GameObject Copy(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            g.active = s.active;
            map[s] = g;
            map[s.transform] = g.transform;
            var st = s.transform; var dt = g.transform;
            dt.lp = st.lp; dt.lr = st.lr; dt.ls = st.ls;
            if (parent != null) { dt.par = parent; parent.kids.Add(dt); }
            foreach (var c in s.comps)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.go = g;
                g.comps.Add(d);
                Host.Register(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var k in st.kids.ToArray()) Copy(k.go, dt, map, pairs);
            return g;
        }

        static void CopyFields(Component s, Component d, Dictionary<object, object> map)
        {
            for (Type t = s.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(All)) f.SetValue(d, Remap(f.GetValue(s), map));
            if (s is Behaviour sb) ((Behaviour)d).en = sb.en;
            if (d is Renderer r) r.owned.Clear();
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var r) ? r : o;
            if (v is Array a)
            {
                var c = (Array)a.Clone();
                if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < c.Length; i++) c.SetValue(Remap(a.GetValue(i), map), i);
                return c;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) l.Add(Remap(e, map));
                return l;
            }
            return v;
        }
    }
}
