/*
 * MeridianControl flips all six assigned objects together: when MeridianOff is true it shows them
 * and clears the flag, otherwise it hides them and sets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMeridianOnOff : MonoBehaviour {

	/// <summary>
	/// Its inspector value picks what the first call does; true means the first call shows the
	/// objects.
	/// </summary>
	public bool MeridianOff;

	public GameObject MainMeridian;
	public GameObject MainMeridian2;
	public GameObject MainLine;
	public GameObject MainLine2;
	public GameObject MainTag;
	public GameObject MainTag2;

	public void MeridianControl()
	{
		if (MeridianOff) {
			MainMeridian.SetActive (true);
			MainMeridian2.SetActive (true);
			MainLine.SetActive (true);
			MainLine2.SetActive (true);
			MainTag.SetActive (true);
			MainTag2.SetActive (true);
			MeridianOff = false;
		}
		else if(!MeridianOff)
		{
			MainMeridian.SetActive (false);
			MainMeridian2.SetActive (false);
			MainLine.SetActive (false);
			MainLine2.SetActive (false);
			MainTag.SetActive (false);
			MainTag2.SetActive (false);
			MeridianOff=true;
		}
	}

}
