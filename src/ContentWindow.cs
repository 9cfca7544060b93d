using UnityEngine;

public class ContentWindow : MonoBehaviour {

    public UICamera Ucam;
	// Use this for initialization
	void Start () 
    {
        gameObject.GetComponent<UISprite>().height = (int)(Screen.height * .224f * Ucam.gameObject.GetComponent<Camera>().orthographicSize);
        gameObject.GetComponent<UISprite>().width = (int)(Screen.width * Ucam.gameObject.GetComponent<Camera>().orthographicSize);
	}
	
	// Update is called once per frame
	void Update () 
    {	
	}
}
