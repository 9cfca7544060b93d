/*
 * Plays the movers one child group at a time. TweenStart restarts each mover under child
 * TweenPartNum from waypoint 2 with its trail hidden, and a finished mover that is not a subpart
 * advances TweenPartNum and calls TweenStart again.
 */
using UnityEngine;

public class WaypointManage : MonoBehaviour {

	public int TweenPartNum;	

    public void TweenStart()
    {		
        // Wraps round after the last group: with 3 children, a count of 3 becomes 0. A count above
        // the child count starts nothing.
        if (TweenPartNum == transform.childCount)
        {
            TweenPartNum = 0;
        }

		if(TweenPartNum < transform.childCount)
		{
		    for (int i = 0; i < transform.GetChild(TweenPartNum).childCount; i++)
		    {			
			    transform.GetChild(TweenPartNum).GetChild(i).GetComponent<WaypointMove>().currentWaypoint = 2;
			    transform.GetChild(TweenPartNum).GetChild(i).GetComponent<TrailRenderer>().enabled = false;
			    transform.GetChild(TweenPartNum).GetChild(i).GetComponent<WaypointMove>().tween();
		    }
		}
	}
}
