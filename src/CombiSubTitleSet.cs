/*
 * Each time it is enabled, copies the current language's label text from TapRoot into one of two
 * labels. Kor and Chn use Label, and Eng uses Label2. The unused label is made transparent with
 * Color.clear. Any other language value leaves both labels unchanged.
 */
using UnityEngine;

public class CombiSubTitleSet : MonoBehaviour {

    public Transform TapRoot;

    void OnEnable()
    {
        TitleSet();
    }

    public void TitleSet()
    {
        if (LanguageSet.Language == "Kor" || LanguageSet.Language == "Chn")
        {
            transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = Color.white;
            // Label2 is made fully transparent rather than deactivated.
            transform.FindChild("Label2").gameObject.GetComponent<UILabel>().color = Color.clear;
            transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = TapRoot.FindChild(LanguageSet.Language + "Label").gameObject.GetComponent<UILabel>().text;
        }
        else if (LanguageSet.Language == "Eng")
        {
            transform.FindChild("Label").gameObject.GetComponent<UILabel>().color = Color.clear;
            transform.FindChild("Label2").gameObject.GetComponent<UILabel>().color = Color.white;
            transform.FindChild("Label2").gameObject.GetComponent<UILabel>().text = TapRoot.FindChild(LanguageSet.Language + "Label").gameObject.GetComponent<UILabel>().text;
        }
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
}
