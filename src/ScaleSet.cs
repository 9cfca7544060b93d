/*
 * In Awake, enables this object's CanvasScaler and sets its reference resolution to NGUI's current
 * screen size.
 */
using UnityEngine;

public class ScaleSet : MonoBehaviour {

	void Awake()
	{

		gameObject.GetComponent<UnityEngine.UI.CanvasScaler> ().enabled = true;
		gameObject.GetComponent<UnityEngine.UI.CanvasScaler> ().referenceResolution = NGUITools.screenSize;

	}
}
