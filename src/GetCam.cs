/*
 * Copies saved camera settings onto the point components under tr whenever the doit flag is set.
 * Start can fill getValue from tr's own children, or the array can come from elsewhere. Update
 * polls doit each frame and calls SetCam, which copies seven fields per child by index and clears
 * doit. So each set of the flag causes exactly one copy.
 */
using UnityEngine;

public class GetCam : MonoBehaviour {

    public KyungHyulPointB[] getValue;
    public Transform tr;
    public bool doit;
    public bool GetValueOn;

	// Use this for initialization
	void Start () {
        // getValue[i] pairs with tr's child i, so later copies rely on this child order staying
        // the same.
        if (GetValueOn == true)
        {
            getValue = new KyungHyulPointB[tr.childCount];

            for (int i = 0; i < tr.childCount; i++)
            {
                getValue[i] = tr.GetChild(i).GetComponent<KyungHyulPointB>();
            }
        }
	}

    void SetCam () 
    {
        // getValue needs at least tr.childCount entries, and every child needs a KyungHyulPointB,
        // or the indexing and GetComponent calls fail.
        for (int i = 0; i < tr.childCount; i++)
        {
            tr.GetChild(i).GetComponent<KyungHyulPointB>().position = getValue[i].position;
            tr.GetChild(i).GetComponent<KyungHyulPointB>().eulerAngles = getValue[i].eulerAngles;
            tr.GetChild(i).GetComponent<KyungHyulPointB>().pOffset = getValue[i].pOffset;
            tr.GetChild(i).GetComponent<KyungHyulPointB>().FOV = getValue[i].FOV;
            tr.GetChild(i).GetComponent<KyungHyulPointB>().KRName= getValue[i].KRName;
            tr.GetChild(i).GetComponent<KyungHyulPointB>().No= getValue[i].No;
            tr.GetChild(i).GetComponent<KyungHyulPointB>().ActiveRulers = getValue[i].ActiveRulers;
        }

        // Clearing the flag stops Update from repeating the copy on every frame.
        doit = false;
    }

	// Update is called once per frame
	void Update () {
        if (doit == true)
        {
            SetCam();
        }
	}
}
