/*
 * NameTagOn and NameTagOff show or hide the three tag objects together and keep exactly one of the
 * two button objects visible, OnBtn while tags are shown and OffBtn while they are hidden.
 */
using UnityEngine;
using UnityEngine.UI;
public class NameTagActive : MonoBehaviour {

	public GameObject JamesTag;
	public GameObject JessiTag;
	public GameObject MouthTag;

	public GameObject OnBtn;
	public GameObject OffBtn;

	void NameTagOn(){

		JamesTag.SetActive (true);
		JessiTag.SetActive (true);
		MouthTag.SetActive (true);

		OnBtn.SetActive (true);
		OffBtn.SetActive (false);

	}
	void NameTagOff(){

		JamesTag.SetActive (false);
		JessiTag.SetActive (false);
		MouthTag.SetActive (false);

		OnBtn.SetActive (false);
		OffBtn.SetActive (true);

	}


}
