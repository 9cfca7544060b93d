// Stand-in for the Unity engine's Camera projection and Physics raycasts (own code, not Unity's):
// perspective/orthographic cameras over the whole screen, sphere and oriented-box colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Converts between screen pixels and world space using only the camera's transform, with the
    /// view always covering the whole screen. Raycasts test every active, enabled sphere or box
    /// collider, and each collider reports the distance to the point where the ray enters it.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float farClipPlane { get; set; } = 1000f;
        /// <summary>
        /// Here this is always the screen's width over its height and has no setter, while Unity
        /// lets a script set a camera's aspect.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        static bool Usable(Camera c) { return !c.destroyed && c.en && c.go.activeInHierarchy; }
        public static Camera main
        {
            get
            {
                foreach (var c in Host.components) if (c is Camera cam && Usable(cam) && cam.go.CompareTag("MainCamera")) return cam;
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                var r = new List<Camera>();
                foreach (var c in Host.components) if (c is Camera cam && Usable(cam)) r.Add(cam);
                return r.ToArray();
            }
        }

        // Half-extents of the view at distance 1 (perspective) or of the view box (orthographic).
        float HalfH { get { return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360); } }

        // Camera-space point (x right, y up, z along forward) for pixel (sx, sy) at depth z.
        Vector3 ViewPoint(float sx, float sy, float z)
        {
            float nx = sx / Screen.width * 2 - 1, ny = sy / Screen.height * 2 - 1, hh = HalfH;
            float k = orthographic ? 1 : z;
            return new Vector3(nx * hh * aspect * k, ny * hh * k, z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var t = transform;
            return t.position + t.rotation * ViewPoint(p.x, p.y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var t = transform;
            var v = Quaternion.Inverse(t.rotation) * (p - t.position);
            float hh = HalfH, k = orthographic ? 1 : v.z;
            float nx = v.x / (hh * aspect * k), ny = v.y / (hh * k);
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            var t = transform;
            if (orthographic) return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), t.forward);
            return new Ray(t.position, t.rotation * ViewPoint(p.x, p.y, 1));
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        // Distance along the (normalized) ray to the entry point; false if missed or the origin is inside.
        internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            var s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            var oc = ray.origin - transform.TransformPoint(center);
            double c = Vector3.Dot(oc, oc) - (double)r * r;
            if (c <= 0) return false;
            double b = Vector3.Dot(oc, ray.direction), disc = b * b - c;
            if (disc < 0) return false;
            double t = -b - Math.Sqrt(disc);
            if (t < 0) return false;
            distance = (float)t;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Intersect(Ray ray, out float distance)
        {
            distance = 0;
            var tr = transform;
            var inv = Quaternion.Inverse(tr.rotation);
            var o = inv * (ray.origin - tr.TransformPoint(center));
            var d = inv * ray.direction;
            var half = Transform.Mul(size * 0.5f, tr.lossyScale);
            float[] oo = { o.x, o.y, o.z }, dd = { d.x, d.y, d.z }, hh = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
            if (Math.Abs(oo[0]) <= hh[0] && Math.Abs(oo[1]) <= hh[1] && Math.Abs(oo[2]) <= hh[2]) return false;
            double tmin = 0, tmax = double.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dd[i]) < 1e-12)
                {
                    if (Math.Abs(oo[i]) > hh[i]) return false;
                    continue;
                }
                double t1 = (-hh[i] - oo[i]) / dd[i], t2 = (hh[i] - oo[i]) / dd[i];
                if (t1 > t2) { var x = t1; t1 = t2; t2 = x; }
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            distance = (float)tmin;
            return true;
        }
    }

    public class Rigidbody : Component
    {
        public bool freezeRotation { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(new Ray(origin, direction), out hitInfo, maxDistance);
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            var hits = Cast(ray, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : default(RaycastHit);
            return hits.Count > 0;
        }
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(new Ray(origin, direction)); }
        public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, Mathf.Infinity).ToArray(); }

        static List<RaycastHit> Cast(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            if (ray.direction.sqrMagnitude == 0) return hits;
            // No layer mask is checked, so any collider can be hit, while Unity's default raycast
            // mask skips the Ignore Raycast layer.
            foreach (var c in Host.components)
                if (c is Collider col && col.enabled && !col.destroyed && col.go.activeInHierarchy
                    && col.Intersect(ray, out float d) && d <= maxDistance)
                    hits.Add(new RaycastHit { collider = col, distance = d, point = ray.GetPoint(d) });
            // Hits come back sorted nearest first, so RaycastAll is ordered here, while Unity
            // promises no order for RaycastAll.
            return hits.OrderBy(h => h.distance).ToList();
        }
    }
}
