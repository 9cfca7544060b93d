/*
 * Deactivates every direct child whose name differs from wpName; no child is ever reactivated, the
 * matching one included.
 */
using UnityEngine;

public class WayPointEnable : MonoBehaviour {
	
    public void WayPointOff(string wpName)
    {
	    for (int i = 0; i < transform.childCount; i++)
	    {
            if (transform.GetChild(i).name != wpName)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
	    }
    }
}
