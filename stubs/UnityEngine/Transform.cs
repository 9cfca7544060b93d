// Stand-in for the Unity engine's Transform (own code, not Unity's): the parent/child tree with
// local position, rotation and scale; world values = parent world * T(local) * R(local) * S(local).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp = Vector3.zero, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        internal Transform par;
        internal List<Transform> kids = new List<Transform>();

        internal Transform() { }

        public Transform parent { get { return par; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, par)) return;
            for (var a = p; a != null; a = a.par)
                if (ReferenceEquals(a, this)) throw new InvalidOperationException("SetParent: " + name + " cannot be its own ancestor");
            Vector3 wp = position, wsc = lossyScale;
            Quaternion wr = rotation;
            bool was = go.activeInHierarchy;
            par?.kids.Remove(this);
            par = p;
            p?.kids.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                localScale = p == null ? wsc : Div(wsc, p.lossyScale);
            }
            Life.Propagate(go, was);
        }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { return par == null ? lp : par.TransformPoint(lp); }
            set { lp = par == null ? value : par.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return par == null ? lr : par.rotation * lr; }
            set { lr = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        /// <summary>
        /// Multiplies the scales axis by axis and ignores rotation. Unity derives lossyScale from
        /// the full world matrix, so the two differ under a rotated parent with unequal scale.
        /// </summary>
        public Vector3 lossyScale { get { return par == null ? ls : Mul(par.lossyScale, ls); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p)
        {
            var l = lp + lr * Mul(ls, p);
            return par == null ? l : par.TransformPoint(l);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var l = par == null ? p : par.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (l - lp), ls);
        }

        public int childCount { get { return kids.Count; } }
        public Transform GetChild(int index)
        {
            // A bad index throws ArgumentOutOfRangeException in this stub, whereas Unity throws
            // UnityException with this message.
            if (index < 0 || index >= kids.Count) throw new ArgumentOutOfRangeException(nameof(index), "Transform child out of bounds");
            return kids[index];
        }
        public Transform root { get { var t = this; while (t.par != null) t = t.par; return t; } }

        public Transform Find(string n)
        {
            var t = this;
            foreach (var seg in n.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = null;
                foreach (var k in t.kids) if (k.name == seg) { next = k; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        internal static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        internal static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
