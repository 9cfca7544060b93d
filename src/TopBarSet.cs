/*
 * Stretches the attached sprite to the screen width, converted into the UI root's manual-width
 * units.
 */
using UnityEngine;

public class TopBarSet : MonoBehaviour {

	public UIRoot UIrootObj;

	void Start () {
	
		float portraitExRatio = (float)UIrootObj.manualWidth / Screen.width;

		gameObject.GetComponent <UISprite>().width = (int)(Screen.width*portraitExRatio);

	}
	

	void Update () {
	
	}
}
