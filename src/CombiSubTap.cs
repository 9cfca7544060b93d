/*
 * Puts the side menu into combination mode. It hides the title submenu and shows the combination
 * menu. Every sibling tab except "Scroll View" is then reset to its unselected look. This tab is
 * then marked selected, and each grid entry shows only the child named for the current
 * LanguageSet.Language.
 */
using UnityEngine;

public class CombiSubTap : MonoBehaviour
{

    public GameObject CombiMenu;
    public GameObject KRTitleSubMenu;
    public void CombiTapSet()
    {
        KRTitleSubMenu.SetActive(false);
        CombiMenu.SetActive(true);

        for (int i = 0; i < transform.parent.childCount; ++i)
        {
            if (transform.parent.GetChild(i).name != "Scroll View")
            {
                TapBtnSet(transform.parent.GetChild(i));
            }

        }

        // TapBtnSet has just hidden this tab's own "On" child as well, so it must run before this
        // re-enables it.
        transform.FindChild("On").gameObject.SetActive(true);
        transform.FindChild(LanguageSet.Language + "Label").gameObject.GetComponent<UILabel>().color = Color.white;

        Transform KRGrid = CombiMenu.transform.FindChild("Scroll View").FindChild("CombiGrid");
        for (int j = 0; j < KRGrid.childCount; ++j)
        {
            for (int i = 0; i < KRGrid.GetChild(j).childCount; ++i)
            {
                // Hides every language child and then shows the one named after the language, for
                // example "Eng"; each entry needs such a child.
                KRGrid.GetChild(j).GetChild(i).gameObject.SetActive(false);
            }

            KRGrid.GetChild(j).FindChild(LanguageSet.Language).gameObject.SetActive(true);
        }

    }
    void TapBtnSet(Transform TapBtn)
    {
        for (int i = 0; i < TapBtn.childCount; ++i)
        {
            if (TapBtn.GetChild(i).name != "ColorLine")
            {
                TapBtn.GetChild(i).gameObject.SetActive(false);
            }
        }
        // All three labels go back to plain black, then only the current language's label is
        // reactivated; for example, Language "Chn" shows "ChnLabel".
        TapBtn.FindChild("KorLabel").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        TapBtn.FindChild("KorLabel").GetComponent<UILabel>().color = Color.black;
        TapBtn.FindChild("EngLabel").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        TapBtn.FindChild("EngLabel").GetComponent<UILabel>().color = Color.black;
        TapBtn.FindChild("ChnLabel").GetComponent<UILabel>().effectStyle = UILabel.Effect.None;
        TapBtn.FindChild("ChnLabel").GetComponent<UILabel>().color = Color.black;
        TapBtn.FindChild(LanguageSet.Language + "Label").gameObject.SetActive(true);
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
