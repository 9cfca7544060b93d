// Stand-in for NGUI's NGUITools (own code, not NGUI's): AddChild instantiates under a parent with an
// identity local transform; Destroy and DestroyChildren detach from the parent first, so childCount
// drops at once though the engine destroys at the end of the frame.
using UnityEngine;

public static class NGUITools
{
    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void Destroy(UnityEngine.Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        Transform t = obj as Transform;
        if (t != null) go = t.gameObject;
        if (go == null) { UnityEngine.Object.Destroy(obj); return; }
        go.transform.parent = null;
        UnityEngine.Object.Destroy(go);
    }

    public static void DestroyChildren(Transform t)
    {
        if (t == null) return;
        while (t.childCount > 0) Destroy(t.GetChild(0));
    }
}
