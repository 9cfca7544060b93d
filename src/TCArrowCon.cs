using UnityEngine;

public class TCArrowCon : MonoBehaviour {

	public Transform Grid;

	void Start()
	{

	}

	// Update is called once per frame
	void Update () {
		
		// Hides the arrow once the grid has no entries.
		if (Grid.childCount == 0) {
			gameObject.SetActive (false);
		}

	}
}
