/*
 * Walks back and forth through '$'-separated history entries, with Order counting steps back from
 * the newest; each step sets two static fields, then refreshes the matching tab button and grid
 * point.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;   //StringBuilder 사용위해서

public class TapHistory : MonoBehaviour {

	public static TapHistory oneThis;
	/// <summary>
	/// Each entry holds three '$'-separated fields: tab name, direction, and point name without
	/// "(Clone)".
	/// </summary>
	public List<string> KHList = new List<string>();
	public int Order;

	void Start () {
		oneThis = this;
	}
	public void UndoKHpoint(){ //이벤트 프로시저로

		StringBuilder CurKH = new StringBuilder ();

		if (KHList.Count <= 1)
			return;

		// Order stops at Count-1: with 5 entries and Order 3, Undo moves to index 0.
		if (KHList.Count - (Order) <= 1)
			return;

		Order++;


		//넥스트 인덱스
		khClick.CurKRName = KHList [KHList.Count - 1 - Order].Split('$') [0];
		TouchControl.KHDirection = KHList [KHList.Count - 1 - Order].Split('$') [1];


		CurKH.Append(KHList [KHList.Count - 1 - Order].Split('$') [2]).Append("(Clone)") ;

		string PointName = CurKH.ToString();

		TouchControl.oneThis.TabMenu.transform.FindChild (khClick.CurKRName).GetComponent <btnControl>().CountChildKR ();
		TouchControl.oneThis.KHUIGrid.transform.FindChild (PointName).GetComponent <khClick>().KHPointSet ();


	}

	public void RedoKHpoint(){

		StringBuilder CurKH = new StringBuilder ();

		// Order 0 is the newest entry, so nothing is left to redo.
		if (Order <= 0)
			return;
		
		Order--;

		//넥스트 인덱스  
		khClick.CurKRName = KHList[KHList.Count-1 - Order].Split('$')[0];
		TouchControl.KHDirection = KHList[KHList.Count-1 - Order].Split('$')[1];

		CurKH.Append(KHList [KHList.Count - 1 - Order].Split('$') [2]).Append("(Clone)");

		string PointName = CurKH.ToString();


		TouchControl.oneThis.TabMenu.transform.FindChild (khClick.CurKRName).
		GetComponent <btnControl>().CountChildKR ();
		TouchControl.oneThis.KHUIGrid.transform.FindChild (PointName).GetComponent <khClick>().KHPointSet ();

	}
}
