/*
 * Places this object half its UIPanel's width right of and half its height below PivotObj's local
 * position, keeping its z, on enable and again every frame; a pivot at (0, 0) with a 200 by 100
 * panel gives (100, -50).
 */
using UnityEngine;

public class SubMenuPivotSet : MonoBehaviour {

	public GameObject PivotObj;

	void OnEnable(){
		transform.localPosition =  new Vector3(PivotObj.transform.localPosition.x + gameObject.GetComponent<UIPanel>().width/2,
											PivotObj.transform.localPosition.y - gameObject.GetComponent<UIPanel>().height/2, 
											PivotObj.transform.localPosition.z);


	}

	// Use this for initialization
	void Start () {
		
	}
	void Update () {

		transform.localPosition =  new Vector3(PivotObj.transform.localPosition.x + gameObject.GetComponent<UIPanel>().width/2,
												PivotObj.transform.localPosition.y - gameObject.GetComponent<UIPanel>().height/2, 
												PivotObj.transform.localPosition.z);
	}
}
