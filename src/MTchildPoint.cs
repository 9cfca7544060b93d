/*
 * Holds a public GameObject array set in the inspector; it has no methods.
 */
using UnityEngine;

public class MTchildPoint : MonoBehaviour {
	
	public GameObject[] childs;


}
