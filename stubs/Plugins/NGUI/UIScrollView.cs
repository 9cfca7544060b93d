// Stand-in for NGUI's UIScrollView and SpringPanel (own code, not NGUI's): the scroll view remembers where
// it started and moves back there (or by a fraction of its content's overflow); a spring panel eases
// an object's localPosition to a target and then switches itself off.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;

    void Awake() { startPosition = transform.localPosition; }

    public void ResetPosition() { SetDragAmount(0f, 0f, false); }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        if (x == 0f && y == 0f) { transform.localPosition = startPosition; return; }
        float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
        Bounds(transform, ref minX, ref maxX, ref minY, ref maxY);
        UIPanel panel = GetComponent<UIPanel>();
        float pw = panel != null ? panel.width : 0f, ph = panel != null ? panel.height : 0f;
        float ox = maxX > minX ? Mathf.Max(0f, maxX - minX - pw) : 0f;
        float oy = maxY > minY ? Mathf.Max(0f, maxY - minY - ph) : 0f;
        transform.localPosition = startPosition + new Vector3(-x * ox, y * oy, 0f);
    }

    // Extent of the active child widgets in this object's local space (widgets centred on their position).
    void Bounds(Transform t, ref float minX, ref float maxX, ref float minY, ref float maxY)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            UIWidget w = c.GetComponent<UIWidget>();
            if (w != null)
            {
                Vector3 p = transform.InverseTransformPoint(c.position);
                minX = Mathf.Min(minX, p.x - w.width / 2f); maxX = Mathf.Max(maxX, p.x + w.width / 2f);
                minY = Mathf.Min(minY, p.y - w.height / 2f); maxY = Mathf.Max(maxY, p.y + w.height / 2f);
            }
            Bounds(c, ref minX, ref maxX, ref minY, ref maxY);
        }
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        Vector3 p = Vector3.Lerp(transform.localPosition, target, Mathf.Clamp01(strength * 5f * Time.deltaTime));
        if ((target - p).magnitude < 0.5f) { p = target; enabled = false; }
        transform.localPosition = p;
    }
}
