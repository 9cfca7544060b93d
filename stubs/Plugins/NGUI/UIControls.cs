// Stand-in for NGUI's UIInput, UISlider and UIButtonMessage (own code, not NGUI's): an input's text, a
// slider's value, and a button that forwards OnClick as a message to a target object.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public string value = "";
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName = "";

    public void OnClick()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        (target != null ? target : gameObject).SendMessage(functionName);
    }
}
