/*
 * Menu button that highlights a group of scene objects and shows their description text. ActiveCB
 * first parks every twinkle marker, then places one marker on each combi object, tinted with that
 * object's color. It then marks this button's sprite as On and its siblings as Off, loads the
 * text, hides objects tagged "Ruler", turns off both waypoint groups and asks TouchControl.oneThis
 * to reposition. Update keeps the rim effect of the combi objects pulsing.
 */
using UnityEngine;

public class CombiSubBtn : MonoBehaviour {
	
	/// <summary>
	/// Set in Start, so it refers to whichever CombiSubBtn started last.
	/// </summary>
	public static CombiSubBtn instance;
    public GameObject[] CombiObjs;
    public UILabel TitleKorUl;
    public UILabel TitleEngUl;
    public UILabel KorUl;
    public UILabel EngUl;

    TextAsset ttasset;

    public Shader Twinkle;
    public Shader Normal;

    public Transform TwinkleRoot;

    string[] TextParts;
	
	// Use this for initialization
	void Start () 
    {
		instance = this;
	}

    public void CombiReset()
    {
        for (int i = 0; i < TwinkleRoot.childCount; ++i)
        {            
            // Moves each marker far from the scene, so markers not reused below stay out of view.
            TwinkleRoot.GetChild(i).transform.position = new Vector3(9999f, -9999f, -9999f);
        }
    }

	public void ActiveCB()
	{
        CombiReset();     
                
        // Marker child i is paired with CombiObjs[i], so TwinkleRoot needs at least as many
        // children as there are combi objects.
        for (int i = 0; i < CombiObjs.Length; ++i)
        {
            TwinkleRoot.GetChild(i).transform.position = CombiObjs[i].transform.position;
            TwinkleRoot.GetChild(i).GetComponent<Renderer>().material.SetColor("_ColorTint", CombiObjs[i].GetComponent<Renderer>().material.color);
        }       

		// Every sibling, this button included, is set to Off first; the line after the loop then
		// switches only this one On.
		for(int i=0; i<transform.parent.childCount; ++i)
		{
            transform.parent.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = "MenuSub_Off";
        }

        gameObject.GetComponent<UISprite>().spriteName = "MenuSub_On";

        TextLoad();

        GameObject[] RulerObjs = GameObject.FindGameObjectsWithTag("Ruler");

        foreach(GameObject RulerObj in RulerObjs)
        {
            RulerObj.SetActive(false);
        }

        GameObject.Find("Waypoints1").GetComponent<WayPointEnable>().WayPointOff("");
        GameObject.Find("Waypoints2").GetComponent<WayPointEnable>().WayPointOff("");

        TouchControl.oneThis.RePosition();
    }

    public void TextLoad()
    {
        TitleKorUl = GameObject.FindGameObjectWithTag("TitleKorUl").GetComponent<UILabel>();
        TitleEngUl = GameObject.FindGameObjectWithTag("TitleEngUl").GetComponent<UILabel>();
        KorUl = GameObject.FindGameObjectWithTag("KorUl").GetComponent<UILabel>();
        EngUl = GameObject.FindGameObjectWithTag("EngUl").GetComponent<UILabel>();
        // The asset path comes from the object's name; a button named "3" loads Resources
        // "Combi/combi3".
        ttasset = (TextAsset)Resources.Load("Combi/combi" + gameObject.name);

        // The text must hold at least four '$'-separated parts, in order: Korean title, Korean
        // body, English title, English body.
        TextParts = ttasset.text.Split('$');

        TitleKorUl.text = TextParts[0];
        KorUl.text = TextParts[1];
        // Resets each body's scroll view to its start, so new text is shown from the top.
        KorUl.parent.gameObject.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
        TitleEngUl.text = TextParts[2];
        EngUl.text = TextParts[3];
        EngUl.parent.gameObject.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
    }	
	
	// Update is called once per frame
	void Update () 
    {
        // Ramps 0→4→0 over about 1.33 s; at Time.time 0.5 t is 3, and at 1.0 it is 8−6 = 2.
        float t = Mathf.PingPong(Time.time * 6.0f, 4.0f);
        
        foreach(GameObject CombiObj in CombiObjs)
            CombiObj.GetComponent<Renderer>().material.SetFloat("_RimPower", t);
	}

    void OnClick()
    {
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }

    void OnDrag()
    {
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }

    void OnHover()
    {
        // Hovering sets PinchTime half a second ahead.
        TouchControl.PinchTime = Time.time + 0.5f;
    }
}
