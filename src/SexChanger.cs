/*
 * Switches between the two models and their buttons, setting the static TouchControl.Jessi. The
 * Jessi and James methods, when a tab is selected, also recount it, rerun KHPointSet on the
 * current point's clone in KHUIGrid, and move the markers under TwinkleR and TwinkleL onto the
 * current colliders and their children. OnlyJames and OnlyJessi just swap models and buttons,
 * changing the flag only when khClick.CurKRName is not string.Empty.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;



public class SexChanger : MonoBehaviour {

	public GameObject JamesModel;
	public GameObject JessiModel;
	public GameObject JamesBtn;
	public GameObject JessiBtn;
	public Transform TwinkleR;
	public Transform TwinkleL;


	public GameObject TabMenu;
	public GameObject KHUIGrid;
	public static SexChanger Onethis;

		StringBuilder PointSB;
	


	public void Jessi(){

		// With OnlyJmsKh set the call does nothing, leaving the current model shown.
		if (TouchControl.OnlyJmsKh) {
			return;
		}
		JessiModel.SetActive (true);
		JamesModel.SetActive (false);

		TouchControl.Jessi = true;
		JessiBtn.SetActive (true);
		JamesBtn.SetActive (false);

		// Without a selected tab the models switch but the markers and point list stay as they
		// are.
		if (TouchControl.SelectKRName == null) {
			return;
		}

		// A point flagged OnlyJms keeps its old markers, though the second model is already shown.
		if (TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().OnlyJms) {
			return;
		}

		TabMenu.transform.FindChild (TouchControl.SelectKRName).GetComponent<btnControl> ().CountChildKR ();
		PointSB = new StringBuilder ();
		// Clone names are the collider's name plus '(Clone)', e.g. 'P1' becomes 'P1(Clone)'.
		string PointName = PointSB.Append(TouchControl.oneThis.tCollider.name).Append("(Clone)").ToString();
		KHUIGrid.transform.FindChild (PointName).GetComponent<khClick> ().KHPointSet ();

		// Every marker is first moved far away to (-9999, -9999, -9999), then only the needed ones
		// are placed back.
		for (int j = 0; j < TwinkleR.childCount; j++) {
			TwinkleR.GetChild (j).position = new Vector3 (-9999f, -9999f, -9999f);
			TwinkleL.GetChild (j).position = new Vector3 (-9999f, -9999f, -9999f);
		}
		TwinkleR.GetChild (0).position = TouchControl.oneThis.tCollider.transform.position;
		TwinkleL.GetChild (0).position = TouchControl.oneThis.tCollider2.transform.position;

		// Marker 0 sits on the collider and marker j+1 on its child j, so TwinkleR and TwinkleL
		// each need at least one more child than tCollider has, and tCollider2 at least as many
		// children as tCollider.
		for (int j = 0; j < TouchControl.oneThis.tCollider.transform.childCount; j++) {
			
			TwinkleR.GetChild (j+1).position = TouchControl.oneThis.tCollider.transform.GetChild (j).position;
			TwinkleL.GetChild (j+1).position = TouchControl.oneThis.tCollider2.transform.GetChild (j).position;
		}
	}
	public void James(){

		TouchControl.Jessi = false;
		JamesModel.SetActive (true);
		JessiModel.SetActive (false);

		JamesBtn.SetActive (true);
		JessiBtn.SetActive (false);

		if (TouchControl.SelectKRName == null) {
			return;
		}

		TabMenu.transform.FindChild (TouchControl.SelectKRName).GetComponent<btnControl> ().CountChildKR ();
		PointSB = new StringBuilder ();
		string PointName = PointSB.Append(TouchControl.oneThis.tCollider.name).Append("(Clone)").ToString();
		KHUIGrid.transform.FindChild (PointName).GetComponent<khClick> ().KHPointSet ();

		for (int j = 0; j < TwinkleR.childCount; j++) {
			TwinkleR.GetChild (j).position = new Vector3 (-9999f, -9999f, -9999f);
			TwinkleL.GetChild (j).position = new Vector3 (-9999f, -9999f, -9999f);
		}

		for (int j = 0; j < TwinkleR.childCount; j++) {
			TwinkleR.GetChild (j).position = new Vector3 (-9999f, -9999f, -9999f);
			TwinkleL.GetChild (j).position = new Vector3 (-9999f, -9999f, -9999f);
		}
		TwinkleR.GetChild (0).position = TouchControl.oneThis.tCollider.transform.position;
		TwinkleL.GetChild (0).position = TouchControl.oneThis.tCollider2.transform.position;

		for (int j = 0; j < TouchControl.oneThis.tCollider.transform.childCount; j++) {

			TwinkleR.GetChild (j+1).position = TouchControl.oneThis.tCollider.transform.GetChild (j).position;
			TwinkleL.GetChild (j+1).position = TouchControl.oneThis.tCollider2.transform.GetChild (j).position;
		}

	}
	public void OnlyJames(){

		JamesModel.SetActive (true);
		JessiModel.SetActive (false);

		JamesBtn.SetActive (true);
		JessiBtn.SetActive (false);

		// When khClick.CurKRName equals string.Empty, the models switch but TouchControl.Jessi
		// keeps its old value.
		if (khClick.CurKRName == string.Empty) {
			return;
		}

		TouchControl.Jessi = false;
	}
	public void OnlyJessi(){

		JamesModel.SetActive (false);
		JessiModel.SetActive (true);

		JamesBtn.SetActive (false);
		JessiBtn.SetActive (true);

		if (khClick.CurKRName == string.Empty) {
			return;
		}

		TouchControl.Jessi = true;
	}
}
