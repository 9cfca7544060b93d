/*
 * PenOn and PenOff swap which pen button is visible and enable or disable the box colliders of the
 * three colour buttons, then both reapply the inspector colours to those buttons' sprites through
 * SetColorBtns. The click, drag and hover handlers move TouchControl's static drag, tap,
 * two-finger and pinch times ahead of now.
 */
using UnityEngine;

public class PenToolActive : MonoBehaviour {

	public GameObject PenOnBtn;
	public GameObject PenOffBtn;

	public GameObject RedColor;
	public GameObject BlueColor;
	public GameObject BlackColor;

	public Color SetRed;
	public Color SetBlue;
	public Color SetBlack;

	void PenOn()
	{
		PenOnBtn.SetActive (true);
		PenOffBtn.SetActive (false);

		RedColor.GetComponent<BoxCollider> ().enabled = true;
		BlueColor.GetComponent<BoxCollider> ().enabled = true;
		BlackColor.GetComponent<BoxCollider> ().enabled = true;
		SetColorBtns ();
	}

	void PenOff()
	{
		PenOnBtn.SetActive (false);
		PenOffBtn.SetActive (true);

		RedColor.GetComponent<BoxCollider> ().enabled = false;
		BlueColor.GetComponent<BoxCollider> ().enabled = false;
		BlackColor.GetComponent<BoxCollider> ().enabled = false;
		SetColorBtns ();
	}

	void SetColorBtns()
	{
		RedColor.GetComponent<UISprite> ().color = SetRed;
		BlueColor.GetComponent<UISprite> ().color = SetBlue;
		BlackColor.GetComponent<UISprite> ().color = SetBlack;
	}



	void OnClick()
	{
		// All three times go to 0.25 seconds from now; hover pushes only the pinch time, by 0.5
		// seconds.
		TouchControl.nextDragTime = Time.time+.250f;
		TouchControl.nextTapTime = Time.time+.250f;
		TouchControl.nextTwoFingerDrag = Time.time+.250f;
	}
	void OnDrag()
	{
		TouchControl.nextDragTime = Time.time+.250f;
		TouchControl.nextTapTime = Time.time+.250f;
		TouchControl.nextTwoFingerDrag = Time.time+.250f;
	}

	void OnHover()
	{
		TouchControl.PinchTime = Time.time + .5f;
	}

}
