/*
 * Stores one point's camera pose, offset, field of view, rulers, tags and flags. While isUpdate is
 * on, Update records the main camera's pose and TouchControl's offset each frame. LoadFromXml
 * takes stored values through CreateText.oneThis and applies only those that differ from the
 * defaults it checks for. LoadRadiusSize sets the sphere collider radius from PlayerPrefs, using a
 * key built from this point's fields.
 */
using UnityEngine;

public class KyungHyulPointB : MonoBehaviour {


    
    public Vector3 position;
    public Vector3 eulerAngles;
    public Vector3 pOffset;

    public float FOV;

    public string KRName;

    public int No;

    public GameObject[] ActiveRulers;

    public GameObject[] LiteRulers;

    public string[] RulersName;

    public bool isUpdate;

    public GameObject[] ExmChilds;

    public bool OnlyJms;

    public bool OnlyJss;

    public bool MouthPoint;

    public bool Exm162;

    public string KyungHyulName;


    
    public string MenuName;

    public string Dir;

    public GameObject TagObjKor;
    public GameObject TagObjEng;
    public GameObject TagObjChn;


    public GameObject LiteTagKor;
    public GameObject LiteTagEng;
    public GameObject LiteTagChn;


    public GameObject Opposite;


    public bool StopExpend;

    public string previous;


    public bool Lite;
    public bool NameCheck;
	
	// Update is called once per frame
	void Update () {

        if (isUpdate == true)
        {
            // This runs every frame and needs a main camera and an object named "TouchControl";
            // GameObject.Find runs on every call.
            position = Camera.main.transform.position;
            eulerAngles = Camera.main.transform.eulerAngles;
            pOffset = GameObject.Find("TouchControl").GetComponent<TouchControl>().MovePosition;
        }
    }


    public void LoadFromXml()
    {
        // A zero vector from the loader counts as no stored value, so the current field is kept
        // and a stored zero never applies.
        string khName = CreateText.oneThis.Build_khName(this.gameObject);
        
        Vector3 new_vec = CreateText.oneThis.LoadVector3FromXml(khName, true, transform.position);
        if (new_vec != Vector3.zero)
        eulerAngles = new_vec;

        new_vec = CreateText.oneThis.LoadVector3FromXml(khName, false, transform.position);
        if(new_vec != Vector3.zero)
        pOffset = new_vec;

        float new_FOV = CreateText.oneThis.LoadFloatFromXml(khName);
        // A loaded FOV of exactly 15 leaves the current FOV unchanged.
        if (new_FOV != 15)
        {
            FOV = new_FOV;
        }
    }


    public void LoadDataFromXml()
    {
        CreateText.oneThis.Test();
    }

    public void LoadRadiusSize()
    {
        // With KRName "A", No 3, Dir "R" and name "P1", the key is "A_3_R_P1", and the else branch
        // gives "A_3_R_G:P1" under parent "G". A missing key gives 0.
        if(this.transform.parent.name == "R" || this.transform.parent.name == "L") {
            this.gameObject.GetComponent<SphereCollider>().radius = PlayerPrefs.GetFloat(KRName + "_" + No.ToString() + "_" + Dir + "_" + transform.name);
        }
        else {
            this.gameObject.GetComponent<SphereCollider>().radius = PlayerPrefs.GetFloat(KRName + "_" + No.ToString() + "_" + Dir + "_" + transform.parent.name + ":" + transform.name);
        }
        
    }

    void OnTriggerEnter(Collider other)
    {

    }
}
