/*
 * ReStartWaypoint alternates, tracked by the static AllKRLineOff, between hiding every child of
 * both line parents except the one named by khClick.CurKRName, with the button sprite alpha at
 * 200/255, and showing them all with a white sprite. It then calls WayPointOff on both waypoint
 * roots, stores the root path chosen by TouchControl.Jessi in WpRoot, and starts TweenEnd, which
 * after the delay reactivates the current child under that root and starts its tween.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ReStartWP : MonoBehaviour {

	string WpRoot;
	public static bool AllKRLineOff = false;

	public Transform JamesKRLine;
	public Transform JessiKRLine;

	public void ReStartWaypoint()
	{
		if (!AllKRLineOff) {
			// Both parents are indexed by the first parent's child count.
			for(int i=0; i<JamesKRLine.childCount; i++)
			{
				if(JamesKRLine.GetChild(i).name != khClick.CurKRName)
					JamesKRLine.GetChild(i).gameObject.SetActive (false);

				if(JessiKRLine.GetChild(i).name != khClick.CurKRName)
					JessiKRLine.GetChild(i).gameObject.SetActive (false);
			}
			gameObject.GetComponent<UISprite> ().color = new Color(1f,1f,1f, 200f/255f);
			AllKRLineOff = true;
		} else if (AllKRLineOff) {
			for(int i=0; i<JamesKRLine.childCount; i++)
			{
				JamesKRLine.GetChild(i).gameObject.SetActive (true);
				JessiKRLine.GetChild(i).gameObject.SetActive (true);
			}

			gameObject.GetComponent<UISprite> ().color = Color.white;

			AllKRLineOff = false;
		}
		if(TouchControl.Jessi)
			WpRoot = "/Waypoints2/";
		else
			WpRoot = "/Waypoints1/";

		GameObject.Find ("Waypoints1").GetComponent<WayPointEnable> ().WayPointOff (string.Empty);
		GameObject.Find ("Waypoints2").GetComponent<WayPointEnable> ().WayPointOff (string.Empty);
		// Waits 100 fixed steps, e.g. 2 seconds when the fixed step is 0.02.
		StartCoroutine (TweenEnd (100f * Time.fixedDeltaTime));
	}

	IEnumerator TweenEnd(float waitTime)
	{
		yield return new WaitForSeconds (waitTime);
		GameObject.Find (WpRoot).transform.FindChild (khClick.CurKRName).gameObject.SetActive (true);
		GameObject.Find (WpRoot).transform.FindChild (khClick.CurKRName).GetComponent<WaypointManage> ().TweenStart ();
	}
}
