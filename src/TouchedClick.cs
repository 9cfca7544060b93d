/*
 * Handles a tap on an entry in a pop-up list of points. Click picks the "Extra Meridian" root of
 * one of two models using TouchControl.Jessi, hides the TCArrow object and every ruler, runs
 * Focusing, and then clears the list. Focusing stores the chosen name and number in TouchControl
 * statics, sets the two focus targets and calls FocusOn. It then has the matching tab and point
 * button refresh. KHHistory adds a name_dir_number key to TapHistory's list.
 */
using UnityEngine;
using System.Text;

public class TouchedClick : MonoBehaviour
{	
    public string CurKRName;
    public string tempKRName;
    public Transform MeriPointRoot;
    public GameObject KHroot;
    public GameObject OtherKHroot;
    public int No;
    public string Dir;

    private StringBuilder HisSB;

    public void Click()
    {
        if(TouchControl.Jessi)
        {
            MeriPointRoot = TouchControl.oneThis.JessiObj.transform.FindChild("Extra Meridian");
        }
        else
        {
            MeriPointRoot = TouchControl.oneThis.JamesObj.transform.FindChild("Extra Meridian");
        }

        transform.parent.parent.FindChild("TCArrow").gameObject.SetActive(false);
        RulerSet();
        Focusing();
        // Last step: this clears every child of the list's parent, this button included, so it
        // must come after Focusing, which reads this object's fields.
        NGUITools.DestroyChildren(transform.parent);
    }
    
    private void RulerSet()
    {
        for (int i = 0; i < TouchControl.oneThis.Rullers.Length; i++)
        {
            TouchControl.oneThis.Rullers[i].SetActive(false);
        }
    }

    public void Focusing()
    {
        KHroot = MeriPointRoot.FindChild(CurKRName).FindChild(Dir).gameObject;
        TouchControl.SelectKHNum = No;
        TouchControl.SelectKRName = CurKRName;
        TouchControl.oneThis.tCollider = KHroot.transform.FindChild(No.ToString()).gameObject;
        // A point without an Opposite uses itself as the second target, so tCollider2 is set in
        // every case.
        if (TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().Opposite)
        {
            TouchControl.oneThis.tCollider2 = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().Opposite;
        }
        else if (!TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().Opposite)
        {
            TouchControl.oneThis.tCollider2 = TouchControl.oneThis.tCollider;
        }
        TouchControl.oneThis.FocusOn();
        // The tab's button list is rebuilt first, so the point's button can then be found by its
        // number plus "(Clone)".
        TouchControl.oneThis.TabMenu.transform.FindChild(CurKRName).GetComponent<btnControl>().CountChildKR();
        TouchControl.oneThis.KHUIGrid.transform.FindChild(No.ToString() + "(Clone)").GetComponent<khClick>().KHPointSet();
        TouchControl.oneThis.KHUIGrid.transform.FindChild(No.ToString() + "(Clone)").GetComponent<khClick>().KHHistory();
    }

    public void KHHistory()
    {
        HisSB = new StringBuilder();
        HisSB.Append(khClick.CurKRName).Append("_").Append(Dir).Append("_").Append(No.ToString());
        TapHistory.oneThis.KHList.Add(HisSB.ToString());

        if (TapHistory.oneThis.Order > 0)
        {
            // Drops Order entries just before the new key. E.g. 10 entries and Order 2: start is
            // 10-1-2=7, so indices 7 and 8 go and the new key stays last.
            TapHistory.oneThis.KHList.RemoveRange(TapHistory.oneThis.KHList.Count - 1 - TapHistory.oneThis.Order, TapHistory.oneThis.Order);
            TapHistory.oneThis.Order = 0;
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

    void OnHover()
    {
        TouchControl.PinchTime = Time.time + 0.5f;
    }
}
