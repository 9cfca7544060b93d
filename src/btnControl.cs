/*
 * Drives one tab of a side menu. On click, CountChildKR rebuilds the scrolling list of point
 * buttons from the children of ExmRight and labels them from the Keywords text resource in the
 * current language. It stripes the backgrounds in bands of ten, then resets every sibling tab and
 * highlights this one and its header. State is shared through khClick statics (CurKRName,
 * tempKRName, MeriPointRoot), and TouchControl and LanguageSet statics are read.
 * khClick.tempKRName holds the previously shown tab, so it is written only at the end.
 */
using UnityEngine;
using System.Text;

public class btnControl : MonoBehaviour
{
    public GameObject root;
    public GameObject root2;
    public Transform ExmRight;
    public GameObject ScrbarRoot;
    /// <summary>
    /// Template button: it is set up in place for each point and then cloned into ScrbarRoot, so
    /// between clicks it keeps the values of the last point visited.
    /// </summary>
    public GameObject cell;
    public string KRName;
    public UISprite SubTitleSpr;
    public UILabel SubTitleLabel;
    public UILabel SubTitleLabel2;
    public string KRBtnNo;
    public GameObject KRSubTitleMenu;
    public GameObject OnBtn;
    public string SubTitleKor;
    public string SubTitleEng;
    public string SubTitleChn;
    /// <summary>
    /// Counts buttons actually added, not points visited. In Lite mode, skipped points don't
    /// advance it, so stripes and dividers follow visible positions.
    /// </summary>
    int ReverseCnt = 0;
    public string Dir;

    public UILabel KorLabel;
    public UILabel EngLabel;
    public UILabel ChnLabel;
    public int KHCnt;

    /// <summary>
    /// Reloaded from Resources on every SubMenuLangSet call, that is once per point button.
    /// </summary>
    TextAsset KeyWordsfile;

    private StringBuilder lbn;

    public void CountChildKR()
    {
        KRSubTitleMenu.SetActive(true);

        // Only a switch from another tab resets the header sprite colour; clicking the same tab
        // again leaves it as it is.
        if (khClick.tempKRName != KRName)
        {
            SubTitleSpr.color = Color.white;
        }

        // The loop ends only when the count reaches zero, so it relies on each destroy call taking
        // the child out of ScrbarRoot at once.
        while (ScrbarRoot.transform.childCount > 0)
        {
            NGUITools.Destroy(ScrbarRoot.transform.GetChild(0));
        }

        ReverseCnt = 0;
        // Visits points in hierarchy order. BtnNo gets the index among all of ExmRight's children,
        // skipped Lite points included, while ReverseCnt counts only the buttons added.
        for (int i = 0; i < ExmRight.childCount; i++)
        {
            cell.GetComponent<khClick>().No = ExmRight.GetChild(i).GetComponent<KyungHyulPointB>().No;
            cell.GetComponent<khClick>().BtnNo = i;
            cell.GetComponent<khClick>().Dir = TouchControl.KHDirection;
            cell.GetComponent<khClick>().OnlyJms = ExmRight.GetChild(i).GetComponent<KyungHyulPointB>().OnlyJms;
            cell.GetComponent<khClick>().OnlyJss = ExmRight.GetChild(i).GetComponent<KyungHyulPointB>().OnlyJss;

            // The label's name becomes the lookup key for SubMenuLangSet: KRName "EX-HN" with a
            // child named "3" gives "EX-HN3".
            cell.transform.GetChild(0).GetComponent<UILabel>().name = KRName + ExmRight.GetChild(i).name;
            SubMenuLangSet(cell.GetComponent<khClick>().No, cell.transform.GetChild(0).GetComponent<UILabel>());
           
            // Clones made from this template are named from the point number, which is what a
            // lookup by number plus "(Clone)" relies on.
            cell.name = cell.GetComponent<khClick>().No.ToString();

            // Alternates in bands of ten by visible position: counts 0–9, 20–29 and so on get
            // MenuSub_Off, and 10–19, 30–39 and so on get MenuSub_Off_2. E.g. count 15 →
            // MenuSub_Off_2. From 240 on, no branch matches and the template keeps its previous
            // sprite.
            if (ReverseCnt <= 9)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 10 && ReverseCnt < 20)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 20 && ReverseCnt < 30)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 30 && ReverseCnt < 40)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 40 && ReverseCnt < 50)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 50 && ReverseCnt < 60)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 60 && ReverseCnt < 70)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 70 && ReverseCnt < 80)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 80 && ReverseCnt < 90)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 90 && ReverseCnt < 100)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 100 && ReverseCnt < 110)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 110 && ReverseCnt < 120)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 120 && ReverseCnt < 130)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            } 
            else if (ReverseCnt >= 130 && ReverseCnt < 140)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 140 && ReverseCnt < 150)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 150 && ReverseCnt < 160)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 160 && ReverseCnt < 170)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 170 && ReverseCnt < 180)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 180 && ReverseCnt < 190)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 190 && ReverseCnt < 200)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 200 && ReverseCnt < 210)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 210 && ReverseCnt < 220)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            else if (ReverseCnt >= 220 && ReverseCnt < 230)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off";
            }
            else if (ReverseCnt >= 230 && ReverseCnt < 240)
            {
                cell.GetComponent<UISprite>().spriteName = "MenuSub_Off_2";
            }
            cell.transform.GetChild(1).gameObject.SetActive(false); //ReverseCnt + 1번째수가 세로줄
            // The divider (child 1) appears only on counts 9, 19, … 239, the tenth button of each
            // band. It is hidden first because the reused template would otherwise carry the state
            // of the previous point.
            if (ReverseCnt == 9)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if(ReverseCnt == 19)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 29)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 39)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 49)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 59)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 69)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 79)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 89)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 99)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 109)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 119)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 129)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 139)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 149)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 159)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 169)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 179)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 189)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 199)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 209)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 219)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 229)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }
            else if (ReverseCnt == 239)
            {
                cell.transform.GetChild(1).gameObject.SetActive(true);
            }

            // In Lite mode only points flagged Lite are cloned and counted; otherwise every point
            // is. A skipped point has still rewritten the template's fields.
            if (TouchControl.oneThis.Lite)
            {
                if (ExmRight.GetChild(i).GetComponent<KyungHyulPointB>().Lite)
                {
                    // AddChild instantiates a copy under ScrbarRoot, so later edits to cell in
                    // this loop don't change buttons already added.
                    NGUITools.AddChild(ScrbarRoot, cell);
                    ReverseCnt++;
                }
            }
            else if (!TouchControl.oneThis.Lite)
            {
                NGUITools.AddChild(ScrbarRoot, cell);
                ReverseCnt++;
            }
        }

        // Publishes the current tab to khClick's static state; the root used follows the same
        // Jessi flag as the models.
        khClick.CurKRName = KRName;
        if (TouchControl.Jessi)
        {
            khClick.MeriPointRoot = root2;
        }
        else
        {
            khClick.MeriPointRoot = root;
        }

        // Lays the new children out; this is needed because the buttons were only added, not
        // placed.
        ScrbarRoot.GetComponent<UIGrid>().Reposition();
        

        // Only on a tab switch is the panel refreshed and the scroll view sent back to its start
        // with SetDragAmount(0, 0); reopening the same tab keeps its scroll position.
        if (khClick.tempKRName != KRName)
        {
            ScrbarRoot.transform.parent.GetComponent<UIPanel>().Refresh();
            ScrbarRoot.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0, 0, false);
        }
                
        // Puts every sibling tab, this one included, into the unselected style. Each sibling must
        // carry a btnControl, which TapBtnSet reads.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            TapBtnSet(transform.parent.GetChild(i));            
        }

        // Spacing is based on width for Kor and Chn labels; English labels are all set to zero
        // spacing.
        if (LanguageSet.Language != "Eng")
        {
			SpacingSet();			
        }
        else
        {
		    for (int i = 0; i < ScrbarRoot.transform.childCount; i++)
		    {
				ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX = 0;
		    }
        }

        // This tab is highlighted after TapBtnSet has styled it like the others, so the bold white
        // here replaces the black normal style just set; reversing the order would leave it
        // unhighlighted.
        OnBtn.SetActive(true);
        
        KorLabel.fontStyle = FontStyle.Bold;
        KorLabel.color = Color.white;
        EngLabel.fontStyle = FontStyle.Bold;
        EngLabel.color = Color.white;
        ChnLabel.fontStyle = FontStyle.Bold;
        ChnLabel.color = Color.white;
        
        SubTitleSpr.gameObject.SetActive(true);
        SubTitleLabel.color = Color.white;
        // Default header position; only the two-line English titles below move it to x = -3.5.
        SubTitleLabel.transform.localPosition = new Vector3(0, 1, 0);
        // If Language is none of the three codes, the header text is left unchanged.
        if (LanguageSet.Language == "Kor")
        {
            SubTitleLabel.text = SubTitleKor;
        }
        else if (LanguageSet.Language == "Chn")
        {
            SubTitleLabel.text = SubTitleChn;
        }
        else if (LanguageSet.Language == "Eng")
        {
            // English titles are fixed per tab name, and three of them break over two lines with
            // AppendLine. Any other KRName keeps the previous text.
            StringBuilder EnglishSB = new StringBuilder();
            if (KRName == "EX-HN")
            {
                SubTitleLabel.text = "Head & Neck";
            }
            else if (KRName == "EX-CA")
            {
                EnglishSB.Append("Chest &").AppendLine().Append("Abdomen");
                SubTitleLabel.text = EnglishSB.ToString();
                SubTitleLabel.transform.localPosition = new Vector3(-3.5f, 1, 0);
            }
            else if (KRName == "EX-B")
            {
                SubTitleLabel.text = "Back";
            }
            else if (KRName == "EX-UE")
            {
                EnglishSB.Append("Upper").AppendLine().Append("Extremities");
                SubTitleLabel.text = EnglishSB.ToString();
                SubTitleLabel.transform.localPosition = new Vector3(-3.5f, 1, 0);
            }
            else if (KRName == "EX-LE")
            {
                EnglishSB.Append("Lower").AppendLine().Append("Extremities");
                SubTitleLabel.text = EnglishSB.ToString();
                SubTitleLabel.transform.localPosition = new Vector3(-3.5f, 1, 0);
            }            
        }

        // Header sprite per tab: EX-HN, EX-CA, EX-B, EX-UE and EX-LE map to Main_butt_on_01 to 05,
        // and any other name leaves the sprite as it is.
        if (KRName == "EX-HN")
        {
            SubTitleSpr.spriteName = "Main_butt_on_01";
        }
        else if (KRName == "EX-CA")
        {
            SubTitleSpr.spriteName = "Main_butt_on_02";
        }
        else if (KRName == "EX-B")
        {
            SubTitleSpr.spriteName = "Main_butt_on_03";
        }
        else if (KRName == "EX-UE")
        {
            SubTitleSpr.spriteName = "Main_butt_on_04";
        }
        else if (KRName == "EX-LE")
        {
            SubTitleSpr.spriteName = "Main_butt_on_05";
        }
        // Must come last: the earlier checks compare KRName against the tab shown before this
        // click.
        khClick.tempKRName = KRName;
    }

    /// <summary>
    /// Sets one tab's unselected look: all children except ColorLine are hidden and the three
    /// labels get no effect and black normal text. Then only the label for the current language is
    /// shown again; an unknown language leaves all three hidden.
    /// </summary>
    void TapBtnSet(Transform TapBtn)
    {
        for (int i = 0; i < TapBtn.childCount; i++)
        {
            if (TapBtn.GetChild(i).name != "ColorLine")
            {
                TapBtn.GetChild(i).gameObject.SetActive(false);
            }
        }
        TapBtn.GetComponent<btnControl>().KorLabel.effectStyle = UILabel.Effect.None;
        TapBtn.GetComponent<btnControl>().KorLabel.color = Color.black;
        TapBtn.GetComponent<btnControl>().KorLabel.fontStyle = FontStyle.Normal;
        TapBtn.GetComponent<btnControl>().EngLabel.effectStyle = UILabel.Effect.None;
        TapBtn.GetComponent<btnControl>().EngLabel.color = Color.black;
        TapBtn.GetComponent<btnControl>().EngLabel.fontStyle = FontStyle.Normal;
        TapBtn.GetComponent<btnControl>().ChnLabel.effectStyle = UILabel.Effect.None;
        TapBtn.GetComponent<btnControl>().ChnLabel.color = Color.black;
        TapBtn.GetComponent<btnControl>().ChnLabel.fontStyle = FontStyle.Normal;
        if (LanguageSet.Language == "Kor")
        {
            TapBtn.GetComponent<btnControl>().KorLabel.gameObject.SetActive(true);
        }
        else if(LanguageSet.Language == "Eng")
        {
            TapBtn.GetComponent<btnControl>().EngLabel.gameObject.SetActive(true);
        }
        else if(LanguageSet.Language == "Chn")
        {
			TapBtn.GetComponent<btnControl>().ChnLabel.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Finds the first line of the Keywords text whose first '$' field equals the label's name. For
    /// a line "key$A$B" and No 3, Kor shows "3. A", Chn shows "3. B" and Eng shows "key" itself.
    /// Lines are split on '\n' only, so a '\r' stays at the end of a line's last field. With no
    /// match the label keeps its old text, which on the reused template is the previous point's. A
    /// matching line with too few fields throws.
    /// </summary>
    void SubMenuLangSet(int No, UILabel BtnLabel)
    {
        
        // A fresh builder per call, so text from the previous point never carries over.
        lbn = new StringBuilder();        
        if (LanguageSet.Language == "Kor")
        {            
            KeyWordsfile = (TextAsset)Resources.Load("Keywords");
            string[] KeyWordsLines = KeyWordsfile.text.Split('\n');

            for (int i = 0; i < KeyWordsLines.Length; i++)
            {
                if (BtnLabel.name == KeyWordsLines[i].Split('$')[0])
                {
                    lbn.Append(No.ToString()).Append(". ").Append(KeyWordsLines[i].Split('$')[1]);
                    BtnLabel.text = lbn.ToString();
                    break;
                }
            }
        }
        else if(LanguageSet.Language == "Eng")
        {            
            KeyWordsfile = (TextAsset)Resources.Load("Keywords");
            string[] KeyWordsLines = KeyWordsfile.text.Split('\n');

            for (int i = 0; i < KeyWordsLines.Length; i++)
            {
                if (BtnLabel.name == KeyWordsLines[i].Split('$')[0])
                {                    
                    BtnLabel.text = KeyWordsLines[i].Split('$')[0];
                    break;
                }                
            }
        }
        else if (LanguageSet.Language == "Chn")
        {            
            KeyWordsfile = (TextAsset)Resources.Load("Keywords");
            string[] KeyWordsLines = KeyWordsfile.text.Split('\n');

            for (int i = 0; i < KeyWordsLines.Length; i++)
            {
                if (BtnLabel.name == KeyWordsLines[i].Split('$')[0])
                {
                    lbn.Append(No.ToString()).Append(". ").Append(KeyWordsLines[i].Split('$')[2]);
                    BtnLabel.text = lbn.ToString();
                    break;
                }                
            }
        }
    }

    /// <summary>
    /// Adjusts letter spacing on the list's labels by their width: only widths from 140 up to 159
    /// get -1.88, and every other width gets 0. E.g. width 150 → -1.88, while 135 or 160 → 0.
    /// </summary>
    void SpacingSet()
    {        
        for (int i = 0; i < ScrbarRoot.transform.childCount; i++)
        {            
            if (ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width >= 126 && ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width < 135)
            {
                ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX = 0f;
            }
            else if (ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width >= 135 && ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width < 140)
            {
                ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX = 0;
            }
            else if (ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width >= 140 && ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width < 160)
            {
                ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX = -1.88f;
            }
            else if (ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().width >= 160)
            {
                ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX = 0;
            }
            else
            {
                ScrbarRoot.transform.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX = 0;
            }            
        }
    }

    /// <summary>
    /// Pushes the three TouchControl gesture times 0.25 s past now, then rebuilds this tab's list.
    /// </summary>
    void OnClick()
    {
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
        CountChildKR();
    }
    /// <summary>
    /// Moves the gesture times the same way but rebuilds nothing.
    /// </summary>
    void OnDrag()
    {
        TouchControl.nextDragTime = Time.time + 0.25f;
        TouchControl.nextTapTime = Time.time + 0.25f;
        TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
    }
}
