/*
 * Stacks two text objects under their labels: text1 sits label1.height down and text2 sits both
 * heights down, so heights 40 and 30 give y -40 and y -70. ApplyText shows khClick.CurKRName, then
 * clears it.
 */
using UnityEngine;

public class AlignText : MonoBehaviour
{
    public GameObject text1;
    public GameObject text2;

    public UILabel label1;
    public UILabel label2;

    public void DoAlignText()
    {
        label1.height = label1.height;
        label2.height = label2.height;

        text1.transform.localPosition = new Vector3(0, -label1.height, 0);
        text2.transform.localPosition = new Vector3(0, -(label1.height + label2.height), 0);
    }

    public void ApplyText()
    {
        label1.text = khClick.CurKRName;

        TouchControl.SelectKRName = string.Empty;
        khClick.CurKRName = string.Empty;
    }
}
