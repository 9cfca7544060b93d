using UnityEngine;
using System.Collections;

public class WaypointMove : MonoBehaviour {
		
	public int currentWaypoint;
	public GameObject PathObj;
    public Vector3[] path;
	public float speed;
    public bool SubPart;
	
	/// <summary>
	/// This is the grandparent transform. It is expected to carry WaypointManage.
	/// </summary>
	GameObject TweenManager;
	
	void Start () 
    {
        if (PathObj)
        {
            path = new Vector3[PathObj.transform.childCount];

            for (int i = 0; i < path.Length; i++)
            {
                // Path points are read from children named "0", "1" and so on. A gap in these
                // names makes FindChild return null and throws.
                path[i] = PathObj.transform.FindChild(i.ToString()).position;
            }
        }
            // With neither PathObj nor an inspector-filled path, path[0] throws here.
            transform.position = path[0];
	    TweenManager = transform.parent.parent.gameObject;		
	}
	
	IEnumerator TweenEnd(float waitTime)
	{
		iTween.Stop(this.gameObject);
		yield return new WaitForSeconds (waitTime);
		gameObject.GetComponent<TrailRenderer>().enabled = false;
		currentWaypoint = 0;
		// Sub-part movers do not advance the group, so only one mover per group should have
		// SubPart false. Otherwise TweenPartNum is incremented more than once.
		if(!SubPart)
		{
		TweenManager.GetComponent<WaypointManage>().TweenPartNum++;					
		TweenManager.GetComponent<WaypointManage>().TweenStart();		
		}	
	}
	
	public void tween()
    {
        // The trail is turned on only after the first step, so no streak is drawn from the start
        // position.
        if(currentWaypoint >= 3)
        {                    
            gameObject.GetComponent<TrailRenderer>().enabled = true;
        }
        
        // Only even indices are visited, because each step advances by 2. A path needs at least 3
        // points to move at all.
        if (currentWaypoint < path.Length - 2)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", path[currentWaypoint], "axis", "xyz"
                                                , "time", speed, "easetype", "linear", "oncomplete", "tween"));
            // The oncomplete of iTween calls tween() again, which chains the moves until the end
            // of the path is reached.
            currentWaypoint += 2;
        }
        else if (currentWaypoint >= path.Length - 2)
        {
            // Reached on the call that follows the last move, so that move is travelled in full.
            // The wait is 100 fixed steps. With the default 0.02 s step that is 2 s before the
            // next group starts.
            StartCoroutine(TweenEnd(100*Time.fixedDeltaTime));
        }
    }
}
