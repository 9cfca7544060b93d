/*
 * MatchKHpoint reads the Keywords text resource as lines of '$'-separated entries and, for each
 * entry equal to this GameObject's name, calls GoSelectKHP with the first entry of that line, then
 * clears the shared search field. GoSelectKHP maps the name's prefix to a tab under TabMenu, has
 * every btnControl there recount, and calls Click and KHHistory on the matching clone in KHUIGrid.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO.Compression;
using System.Linq;
using System.Text;

public class SearchBtn : MonoBehaviour {

	TextAsset KeyWordsfile;
	public string[] KRname;
	string PartName;
	StringBuilder KHPNumB;

	public void MatchKHpoint()
	{
		KeyWordsfile = (TextAsset) Resources.Load("Keywords");

		string[] Lines = KeyWordsfile.text.Split('\n');

		string KeyWord = gameObject.name;

		for(int i = 0; i < Lines.Length; i++ )
		{
			for(int j = 0; j < Lines[i].Split('$').Length; j++)
			{
				if(KeyWord == Lines[i].Split('$')[j])
				{
					// Each matching entry triggers its own call, so a name found in two lines
					// selects twice, the later line last.
					GoSelectKHP(Lines[i].Split('$')[0]);
				}
			}

		}
		SearchText.IFText.text = string.Empty;
	}

	void GoSelectKHP(string KHPname)
	{
		// Prefixes are tested in this order and the first hit sets PartName.
		if (KHPname.Substring(0,5) == "EX-HN")
			PartName = "EX-HN";
		else if (KHPname.Substring(0,5) == "EX-CA")
			PartName = "EX-CA";
		else if (KHPname.Substring(0,4) == "EX-B")
			PartName = "EX-B";
		else if (KHPname.Substring(0,5) == "EX-UE")
			PartName = "EX-UE";
		else if (KHPname.Substring(0,5) == "EX-LE")
			PartName = "EX-LE";
		else if (KHPname.Substring(0,4) == "Form")
			PartName = "EX-Fo";

		btnControl[] TabBtns = GameObject.Find ("TabMenu").transform.FindChild (PartName).GetComponents<btnControl> ();

		for (int i = 0; i < TabBtns.Length; i++)
		{
			TabBtns [i].CountChildKR ();
		}

		KHPNumB = new StringBuilder ();

		// The prefix is cut off and '(Clone)' appended: 'EX-HN3' with PartName 'EX-HN' gives
		// '3(Clone)'.
		string Clonename = KHPNumB.Append(KHPname.Substring(PartName.Length)).Append("(Clone)").ToString();		

		GameObject.Find ("KHUIGrid").transform.FindChild (Clonename).GetComponent<khClick> ().Click ();
		GameObject.Find ("KHUIGrid").transform.FindChild (Clonename).GetComponent<khClick> ().KHHistory ();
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
