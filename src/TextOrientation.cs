/*
 * Each frame, writes "Portrait" or "Landscape" into this object's UILabel based on
 * Screen.orientation; any other orientation, such as face up, face down or unknown, leaves the
 * text unchanged.
 */
using UnityEngine;

public class TextOrientation : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
	{
		if (Screen.orientation ==ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown) {
			PortraitText ();
		} else if (Screen.orientation ==ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight) {
			LandscapeText ();
		}
	}

	void PortraitText ()
	{
		gameObject.GetComponent<UILabel> ().text = "Portrait";
	}

	void LandscapeText ()
	{
		gameObject.GetComponent<UILabel> ().text = "Landscape";
	}
}
