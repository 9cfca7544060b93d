/*
 * Popup and PopopOff look up SubPopup under a fixed ContentPopup path and show or hide it.
 * ColorSet recolours this object's UILabel from TagBtnOn and the label text, stores the colour in
 * OnColor and returns it; OnEnable resets OnColor to black and TagBtnOn to false. The click, drag
 * and hover handlers push TouchControl's input timers forward.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubContentPopup : MonoBehaviour {

	public bool TagBtnOn;
	public Color OnColor;
	string text;
	public Color font1;
	public Color font2;
	public Color font3;

	void OnEnable()
	{
		OnColor = Color.black;
		TagBtnOn = false;
	}

	// Update is called once per frame
	void Update () {

	}

	public void Popup()
	{
		GameObject.Find ("/UI Root/ContentPanel/ContentPopup").transform.FindChild ("SubPopup").gameObject.SetActive (true);


	}

	public void PopopOff()
	{
		GameObject.Find ("/UI Root/ContentPanel/ContentPopup").transform.FindChild ("SubPopup").gameObject.SetActive (false);
	}

	public Color ColorSet()
	{
		if (!TagBtnOn) {
			gameObject.GetComponent<UILabel> ().color = Color.black;
			OnColor = Color.black;
		} else if (TagBtnOn) {

			text = gameObject.GetComponent<UILabel> ().text;

			// Tests run in order and are case-sensitive: text holding both 'MT' and 'Ex' gets
			// font1, and text holding neither gets font3.
			if (gameObject.GetComponent<UILabel>().text.Contains("MT")) {
				gameObject.GetComponent<UILabel>().color = font1;
				OnColor = font1;
			}
			else if (gameObject.GetComponent<UILabel>().text.Contains("Ex")) {
				gameObject.GetComponent<UILabel>().color = font2;
				OnColor = font2;
			}
			else {
				gameObject.GetComponent<UILabel>().color = font3;
				OnColor = font3;
			}
		}
		return OnColor;
	}

	void OnClick()
	{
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
