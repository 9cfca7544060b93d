/*
 * Every frame, sets matchWidthOrHeight to 0 (match width) in portrait and 1 (match height) in
 * landscape; any other orientation value leaves it unchanged.
 */
using UnityEngine;

public class ScreenMatchModeSet : MonoBehaviour
{

	void Update ()
    {
        if(Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
        {
            gameObject.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 0;
        }
        else if(Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            gameObject.GetComponent<UnityEngine.UI.CanvasScaler>().matchWidthOrHeight = 1;
        }
        
	}
}
