// Stand-in for NGUI's UIRect (own code, not NGUI's): the parent rect, cached object and the
// plainest horizontal anchoring (width follows a target's width each frame; bottom/top are ignored).
using UnityEngine;

/// <summary>
/// This stub's anchoring changes only the width and never moves the rect, unlike NGUI, where the
/// anchored edges also set the rect's position.
/// </summary>
public class UIRect : MonoBehaviour
{
    GameObject anchorTarget;
    int anchorLeft, anchorRight;

    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect r = t.GetComponent<UIRect>();
                if (r != null) return r;
            }
            return null;
        }
    }

    public GameObject cachedGameObject { get { return gameObject; } }

    public void SetAnchor(GameObject target, int left, int bottom, int right, int top)
    {
        anchorTarget = target;
        anchorLeft = left;
        anchorRight = right;
        UpdateAnchor();
    }

    protected void Update() { UpdateAnchor(); }

    protected void UpdateAnchor()
    {
        if (anchorTarget == null) return;
        float w;
        UIRoot root = anchorTarget.GetComponent<UIRoot>();
        UIWidget widget = anchorTarget.GetComponent<UIWidget>();
        UIPanel panel = anchorTarget.GetComponent<UIPanel>();
        if (root != null) w = (float)Screen.width * root.manualHeight / Screen.height;
        else if (widget != null) w = widget.width;
        else if (panel != null) w = panel.width;
        else return;
        w += anchorRight - anchorLeft;
        UIWidget self = this as UIWidget;
        if (self != null) { int iw = Mathf.RoundToInt(w); if (self.width != iw) self.width = iw; }
        UIPanel selfPanel = this as UIPanel;
        if (selfPanel != null) selfPanel.width = w;
    }
}
