/*
 * RulerOff and RulerOn read the ruler array from the KyungHyulPointB on TouchControl's current
 * collider, LiteRulers in Lite mode and ActiveRulers otherwise, deactivate or activate every
 * ruler, record the result in the static RulerSet, then show OtherBtn and hide this button's
 * object. Both return at once if the collider lacks that component. The input handlers push
 * TouchControl's timers forward.
 */
using UnityEngine;
using UnityEngine.UI;

public class RulerManager : MonoBehaviour {

	public static bool RulerSet = true;
	public GameObject OtherBtn;
	/// <summary>
	/// Refetched on every call, so it matches the collider current at that moment.
	/// </summary>
	GameObject[] Rulers;
	public void RulerOff()
	{
		if (!TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ())
			return;
		if (!TouchControl.oneThis.Lite) 
		{
			Rulers = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().ActiveRulers;
		}
		if (TouchControl.oneThis.Lite) 
		{
			Rulers = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().LiteRulers;
		}

		for (int i = 0; i < Rulers.Length; i++) {
			Rulers [i].SetActive (false);
		}
		RulerSet = false;
		OtherBtn.SetActive (true);
		gameObject.SetActive (false);
	}

	public void RulerOn()
	{
		if (!TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ())
			return;
		if (!TouchControl.oneThis.Lite) 
		{
			Rulers = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().ActiveRulers;
		}
		if (TouchControl.oneThis.Lite) 
		{
			Rulers = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().LiteRulers;
		}
		
		for (int i = 0; i < Rulers.Length; i++) {
			Rulers [i].SetActive (true);
		}
		RulerSet = true;
		OtherBtn.SetActive (true);
		gameObject.SetActive (false);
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
