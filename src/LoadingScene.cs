/*
 * Shows a loading screen while the scene at build index 1 loads asynchronously, picking the
 * portrait or landscape layout from the current screen orientation. Start sets the layout once and
 * starts DisplayLoadingScreen, which repeats the orientation check on each pass and, every 0.1
 * seconds until the load reports done, grows a dot string shown on both layouts' labels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;


public class LoadingScene : MonoBehaviour {

	public GameObject Portrait;
	public GameObject LandScape;
	public UILabel PDot;
	public UILabel LDot;

	StringBuilder DotSb;

	void Start () {

		// Any other orientation value leaves both layouts as they were.
		if(Screen.orientation == ScreenOrientation.LandscapeLeft)
		{
			Portrait.SetActive(false);
			LandScape.SetActive(true);
		}
		if (Screen.orientation == ScreenOrientation.LandscapeRight) 
		{
			Portrait.SetActive(false);
			LandScape.SetActive(true);
		}
		if(Screen.orientation == ScreenOrientation.Portrait)
		{
			Portrait.SetActive(true);
			LandScape.SetActive(false);
		}
		if (Screen.orientation == ScreenOrientation.PortraitUpsideDown) 
		{
			Portrait.SetActive(true);
			LandScape.SetActive(false);
		}
		StartCoroutine (DisplayLoadingScreen ());

	}

	IEnumerator DisplayLoadingScreen(){
		DotSb = new StringBuilder ();
		AsyncOperation async = SceneManager.LoadSceneAsync (1);

		while (!async.isDone) {
			if(Screen.orientation == ScreenOrientation.LandscapeLeft)
			{
				Portrait.SetActive(false);
				LandScape.SetActive(true);
			}
			if (Screen.orientation == ScreenOrientation.LandscapeRight) 
			{
				Portrait.SetActive(false);
				LandScape.SetActive(true);
			}
			if(Screen.orientation == ScreenOrientation.Portrait)
			{
				Portrait.SetActive(true);
				LandScape.SetActive(false);
			}
			if (Screen.orientation == ScreenOrientation.PortraitUpsideDown) 
			{
				Portrait.SetActive(true);
				LandScape.SetActive(false);
			}

			// Dots cycle from one to seven: after the seventh the buffer is emptied, so the next
			// pass shows one dot.
			if (DotSb.Length >= 7) {
				DotSb.Length = 0;
			}
			DotSb.Append (".");
			PDot.text = DotSb.ToString ();
			LDot.text = DotSb.ToString ();
			yield return new WaitForSeconds (0.1f);
		}
	}

}
