// Stand-in for NGUI's UIRoot and UICamera (own code, not NGUI's): the root scales its transform so one
// UI unit is Screen.height/manualHeight pixels; UICamera.mainCamera is the camera of the first enabled
// UICamera on an active object.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 720;
    public int manualHeight = 1280;

    void Awake() { Rescale(); }
    void Update() { Rescale(); }

    void Rescale()
    {
        if (manualHeight <= 0) return;
        float s = 2f / manualHeight;
        transform.localScale = new Vector3(s, s, s);
    }
}

public class UICamera : MonoBehaviour
{
    public static Camera mainCamera
    {
        get
        {
            foreach (GameObject go in Host.AllObjects)
            {
                if (go == null || !go.activeInHierarchy) continue;
                foreach (UICamera uc in go.GetComponents<UICamera>())
                    if (uc.enabled) return go.GetComponent<Camera>();
            }
            return null;
        }
    }
}
