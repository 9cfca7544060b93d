/*
 * Holds inspector references only, with no methods. For each of the Jms and Jss prefixes it has
 * five part objects, a ruler object for each part, three tag objects and an array of main tags.
 * Nothing in this class reads these fields, so they serve only as lookups for other components.
 */
using UnityEngine;

public class VersionControlEditor : MonoBehaviour {			
	public GameObject JmsHN;
	public GameObject JmsCA;
	public GameObject JmsB;
	public GameObject JmsUE;
	public GameObject JmsLE;
	
	
	public GameObject JssHN;
	public GameObject JssCA;
	public GameObject JssB;
	public GameObject JssUE;
	public GameObject JssLE;
	
	public GameObject JmsKorTag;
	public GameObject JmsEngTag;
	public GameObject JmsChnTag;
	
	public GameObject JssKorTag;
	public GameObject JssEngTag;
	public GameObject JssChnTag;
	
	public GameObject JmsHNRuler;
	public GameObject JmsCARuler;
	public GameObject JmsBRuler;
	public GameObject JmsUERuler;
	public GameObject JmsLERuler;
	
	public GameObject JssHNRuler;
	public GameObject JssCARuler;
	public GameObject JssBRuler;
	public GameObject JssUERuler;
	public GameObject JssLERuler;
	
	public GameObject[] JmsMainTAg;
	public GameObject[] JssMainTAg;
	
}
