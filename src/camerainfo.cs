/*
 * Each frame writes a main-camera or screen value into _label. Depending on the flags this is the
 * field of view, the X or Y Euler angle cut to an int, or the current resolution width and
 * Screen.width. When several flags are set, the last one checked wins, in the order zoom, X, Y,
 * WidthSize.
 */
using UnityEngine;

public class camerainfo : MonoBehaviour
{
    public UILabel _label;
    public bool X;
    public bool Y;
    public bool zoom;
    public bool WidthSize;
    
    void Update()
    {
        if (zoom)
        {
            _label.text = Camera.main.fieldOfView.ToString();
        }
        if (X)
        {
            _label.text = ((int)Camera.main.transform.eulerAngles.x).ToString();
        }
        if (Y)
        {
            _label.text = ((int)Camera.main.transform.eulerAngles.y).ToString();
        }
        if (WidthSize)
        {
            _label.text = Screen.currentResolution.width.ToString() + ":" + Screen.width.ToString();
        }
    }
}
