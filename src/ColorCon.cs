using UnityEngine;

public class ColorCon : MonoBehaviour {

    int cnt = 0;

	// Use this for initialization
	void Start () 
    {
        for (int i = 0; i < gameObject.GetComponent<MeshRenderer>().materials.Length; ++i)
        {
            gameObject.GetComponent<MeshRenderer>().materials[i].color = new Color(gameObject.GetComponent<MeshRenderer>().materials[i].color.r,
                                                                                   gameObject.GetComponent<MeshRenderer>().materials[i].color.g,
                                                                                   gameObject.GetComponent<MeshRenderer>().materials[i].color.b, 0.56f);

            cnt = gameObject.GetComponent<MeshRenderer>().materials[i].name.Split('_').Length;

            // A name with no underscore splits into one part and is not a "wh" material.
            if (cnt > 1 && gameObject.GetComponent<MeshRenderer>().materials[i].name.Split('_')[cnt - 2] == "wh")             
                gameObject.GetComponent<MeshRenderer>().materials[i].color = Color.white;            
        }		
	}
	
	// Update is called once per frame
	void Update () 
    {		
	}
}
