// Stand-in for the Unity engine's UnityEngine.UI components that the scripts touch (own code, not
// Unity's): plain data holders (InputField also calls its on-change event); nothing is laid out or drawn.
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
        /// <summary>The scene's on-change event: called when the text changes, also when a script sets it.</summary>
        public event System.Action<string> onValueChanged;
        public string text
        {
            get { return value; }
            set
            {
                string changed = value ?? "";
                if (changed == this.value) return;
                this.value = changed;
                if (onValueChanged != null) onValueChanged(changed);
            }
        }
    }
}
