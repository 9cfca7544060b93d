using UnityEngine;

public class TopBarSet : MonoBehaviour {

	public UIRoot UIrootObj;

	void Start () {
	
		// Screen.width cancels out: a manualWidth of 720 gives a sprite width of about 720 on any
		// screen.
		float portretExRatio = (float)UIrootObj.GetComponent <UIRoot>().manualWidth /(float)Screen.width;

		gameObject.GetComponent <UISprite>().width = (int)(Screen.width*portretExRatio);

	}
	

	void Update () {
	
	}
}
