using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The two scenes, built in code as the engine's scene files would hold them: the objects, names, tags
/// and inspector values the scripts look up, with blank placeholder art (empty objects, colliders and
/// renderers with named materials). Scene 0 is the loading scene, scene 1 the viewer.
/// </summary>
public static partial class Scenes
{
    public const int UILayer = 5;

    /// <summary>Scene 0: the portrait and landscape loading layouts with their dot labels.</summary>
    public static void Loading()
    {
        Go("Main Camera", null, 0, 1, -10, "MainCamera").AddComponent<Camera>();
        GameObject root = UIRootWithCamera();
        GameObject portrait = Go("Portrait", root);
        Label("Title", portrait, "Loading");
        GameObject landscape = Go("LandScape", root, active: false);
        Label("Title", landscape, "Loading");
        LoadingScene loading = Go("Loading").AddComponent<LoadingScene>();
        loading.Portrait = portrait;
        loading.LandScape = landscape;
        loading.PDot = Label("Dot", portrait, string.Empty);
        loading.LDot = Label("Dot", landscape, string.Empty);
    }

    static GameObject UIRootWithCamera()
    {
        GameObject root = Go("UI Root", null, 2000, 0, 0);
        root.layer = UILayer;
        UIRoot uiRoot = root.AddComponent<UIRoot>();
        uiRoot.manualWidth = 720;
        uiRoot.manualHeight = 1280;
        root.transform.localScale = Vector3.one * (2f / uiRoot.manualHeight);
        Camera camera = Go("Camera", root, 0, 0, -1000).AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 1;
        camera.gameObject.AddComponent<UICamera>();
        return root;
    }

    static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform, false);
            go.layer = parent.layer;
        }
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        go.SetActive(active);
        return go;
    }

    static UILabel Label(string name, GameObject parent, string text, int size = 24, bool active = true)
    {
        UILabel label = Go(name, parent, active: active).AddComponent<UILabel>();
        label.fontSize = size;
        label.color = Color.black;
        label.text = text;
        return label;
    }

    /// <summary>A label of fixed width that follows the screen width (anchored to the UI root) and wraps.</summary>
    static UILabel WrappingLabel(string name, GameObject parent, GameObject root, int margin)
    {
        UILabel label = Label(name, parent, string.Empty);
        label.overflowMethod = UILabel.Overflow.ResizeHeight;
        label.SetAnchor(root, margin, 0, -margin, 0);
        label.width = UIWidth() - 2 * margin;
        return label;
    }

    /// <summary>The UI root's width in UI units for the current screen (its height is always 1280).</summary>
    static int UIWidth() => (int)(UnityEngine.Screen.width * 1280f / UnityEngine.Screen.height);

    static UISprite Sprite(string name, GameObject parent, string sprite, bool active = true)
    {
        UISprite s = Go(name, parent, active: active).AddComponent<UISprite>();
        s.spriteName = sprite;
        return s;
    }

    /// <summary>Wires a button as its UIButtonMessage components would: each method is sent to target on click.</summary>
    static GameObject Wire(GameObject button, GameObject target, params string[] methods)
    {
        foreach (string method in methods)
        {
            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = method;
        }
        return button;
    }

    static GameObject Button(string name, GameObject parent, string method, bool active = true) =>
        Wire(Sprite(name, parent, name, active).gameObject, null, method);

    static T Panel<T>(string name, GameObject parent, float width, float height, bool active = true) where T : Component
    {
        GameObject go = Go(name, parent, active: active);
        UIPanel panel = go.AddComponent<UIPanel>();
        panel.width = width;
        panel.height = height;
        go.AddComponent<UIScrollView>();
        return go.GetComponent<T>();
    }

    static UIGrid Grid(string name, GameObject parent, float cellHeight)
    {
        UIGrid grid = Go(name, parent).AddComponent<UIGrid>();
        grid.cellHeight = cellHeight;
        return grid;
    }

    static Material Mat(string name, Color color, string shader = "Diffuse")
    {
        Material material = new Material(Shader.Find(shader));
        material.name = name;
        material.color = color;
        return material;
    }

    static Renderer Draw(GameObject go, params Material[] materials)
    {
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = materials;
        return renderer;
    }

    internal static Transform[] Children(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < parent.childCount; i++) children.Add(parent.GetChild(i));
        return children.ToArray();
    }
}
