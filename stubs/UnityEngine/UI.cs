// Stand-in for the Unity engine's UnityEngine.UI components that the scripts touch (own code, not
// Unity's): plain data holders; nothing is laid out or drawn.
namespace UnityEngine.UI
{
    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
        public float matchWidthOrHeight { get; set; }
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class InputField : Behaviour
    {
        string value = "";
        public string text { get { return value; } set { this.value = value ?? ""; } }
    }
}
