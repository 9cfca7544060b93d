/*
 * Handles a press on one list button that stands for a numbered point under a named group. Click
 * picks which model root to use and may switch the model through SexChanger, then KHPointSet runs
 * a fixed chain: it resets the indicator colours, then BtnReset scrolls the list and marks this
 * button, TextLoad fills the Kor, Eng and Chn text panels from resource assets, RulerSet hides the
 * rulers, and Focusing resolves the point objects and calls TouchControl.FocusOn. Nearly all state
 * lives on TouchControl.oneThis and on TouchControl's static fields, which other buttons share.
 * CurKRName and MeriPointRoot are static, so every instance reads the same values, and both must
 * be set before Focusing runs. OnClick, OnDrag and OnHover only push TouchControl's gesture timers
 * forward.
 */
using UnityEngine;
using System.Text;

public class khClick : MonoBehaviour
{

	/// <summary>
	/// Shared by all instances, and used twice: as the middle of each text asset path and as the
	/// child name looked up under MeriPointRoot. Both must therefore exist under the same name.
	/// </summary>
	public static string CurKRName;
	public static string tempKRName;
	/// <summary>
	/// Set in Click only when a model switch happens; otherwise it keeps whatever value it already
	/// had, and Focusing dereferences it.
	/// </summary>
	public static GameObject MeriPointRoot;
	public GameObject KHroot;
	public GameObject OtherKHroot;
	/// <summary>
	/// Point number. It is appended to the asset path and is also the child name looked up under
	/// the "R" node.
	/// </summary>
	public int No;
	/// <summary>
	/// Position of this button in its list. BtnReset uses it to choose the scroll offset.
	/// </summary>
	public int BtnNo;
	public UILabel TitleKorUl;
	public UILabel TitleEngUl;
	public UILabel TitleChnUl;
	public GameObject KorUl;
	public GameObject EngUl;
	public GameObject ChnUl;
	public string Dir;
	public bool OnlyJms;
	public bool OnlyJss;
	GameObject JamesRoot;
	public UISlider slBar;
	TextAsset KorAsset;
	TextAsset EngAsset;
	TextAsset ChnAsset;
	/// <summary>
	/// After splitting on '$', index 0 is the title and indices 1 to 3 are the three body sections.
	/// Each asset must therefore contain at least three '$' separators.
	/// </summary>
	string[] KorTextParts;
	string[] EngTextParts;
	string[] ChnTextParts;
	StringBuilder PathBuilderKor;
	StringBuilder PathBuilderEng;
	StringBuilder PathBuilderChn;
	StringBuilder AlignSB;
	string tempText;
	StringBuilder AlignLongSB;
	StringBuilder WritingLineText;
	GameObject[] tempTags;
	GameObject TagObj;

	/// <summary>
	/// KHDirection is set to "R" first, so the Focusing call that follows always takes its "R"
	/// branch.
	/// </summary>
	public void Click ()
	{
		TouchControl.KHDirection = "R";
		// Switches the model only when this point is flagged OnlyJms and TouchControl.Jessi is
		// currently true, and then takes the object tagged "Root" as the point root.
		if (OnlyJms && TouchControl.Jessi){
			GameObject.FindGameObjectWithTag ("RightBack").transform.FindChild ("01_JessiBtn").GetComponent<SexChanger> ().OnlyJames ();
			MeriPointRoot = GameObject.FindGameObjectWithTag ("Root");
		}
		

		// Published before the check below, so it is updated even when no switch happens.
		TouchControl.OnlyJssKh = OnlyJss;
		// The mirror case: a point flagged OnlyJss while Jessi is false switches the model and
		// uses the object tagged "Root2".
		if (OnlyJss && !TouchControl.Jessi) {
			GameObject.FindGameObjectWithTag ("RightBack").transform.FindChild ("01_JamesBtn").GetComponent<SexChanger> ().OnlyJessi ();
			MeriPointRoot = GameObject.FindGameObjectWithTag ("Root2");
		}

		KHPointSet ();
	}

	public void KHPointSet ()
	{
		TouchControl.OnlyJmsKh = OnlyJms;
		// Resets every indicator to its OffColor. Because Lite is a bool, exactly one of the two
		// ifs applies. In Lite mode the RGB values are kept and the alpha is fixed at 0.19607843.
		for (int i=0; i<TouchControl.oneThis.KHColor.Length; i++) {
			if (!TouchControl.oneThis.Lite) {
				TouchControl.oneThis.KHColor [i].color = TouchControl.oneThis.OffColor [i];
			} if (TouchControl.oneThis.Lite) {
				TouchControl.oneThis.KHColor [i].color = new Color (TouchControl.oneThis.OffColor [i].r, TouchControl.oneThis.OffColor [i].g, TouchControl.oneThis.OffColor [i].b, 0.19607843f);
			}
		}

		// The order matters here: Focusing reads CurKRName and No, and it must run after the text
		// has been loaded. The search field is cleared last.
		BtnReset ();
		TextLoad ();
		RulerSet ();
		Focusing ();
		SearchText.IFText.text = string.Empty;
	}

	void BtnReset ()
	{
		// Scrolling happens only outside Lite mode; the sprite reset below runs in both modes.
		if (!TouchControl.oneThis.Lite) {
			// Buttons 0 to 10 snap the panel to its top position at y = -365.0625.
			if (BtnNo <= 10) {
				SpringPanel.Begin (transform.parent.parent.GetComponent<UIPanel> ().cachedGameObject, new Vector3 (104, -365.0625f, 0), 4f);
				transform.parent.GetComponent<UIGrid> ().keepWithinPanel = true;
			} else if (BtnNo > transform.parent.childCount - 12) {
				SpringPanel.Begin (transform.parent.parent.GetComponent<UIPanel> ().cachedGameObject, new Vector3 (104, 41 * (transform.parent.childCount - 29), 0), 4);
				transform.parent.GetComponent<UIGrid> ().keepWithinPanel = false;
			} else {
				// In the middle range the panel moves 41 units per button. For example, BtnNo 20
				// gives -365.0625 + 41 * 11 = 85.9375.
				SpringPanel.Begin (transform.parent.parent.GetComponent<UIPanel> ().cachedGameObject, new Vector3 (104, -365.0625f + 41 * (BtnNo - 9), 0), 4);
				// keepWithinPanel turns off from BtnNo 89 upward. In this branch that can only
				// happen when the list has more than 100 children.
				if (BtnNo < 89) {
					transform.parent.GetComponent<UIGrid> ().keepWithinPanel = true;
				} else if (BtnNo >= 89) {
					transform.parent.GetComponent<UIGrid> ().keepWithinPanel = false;
				}
			}
		}


		// The sprite alternates in bands of ten: an index whose tens digit is even gets
		// MenuSub_Off, and an odd one gets MenuSub_Off_2. An index of 240 or above only has its
		// number printed, and its sprite is left as it was.
		for (int i=0; i<transform.parent.childCount; i++) {
			if (i <= 9) {//0~9
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 10 && i < 20) {//10~19
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 20 && i < 30) {//20~29
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 30 && i < 40) {//30~39
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 40 && i < 50) {//40~49
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 50 && i < 60) {//50~59
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 60 && i < 70) {//60~69
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 70 && i < 80) {//70~79
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 80 && i < 90) {//80~89
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 90 && i < 100) {//90~99
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 100 && i < 110) {//100~109
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 110 && i < 120) {//110~119
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 120 && i < 130) {//120~129
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 130 && i < 140) {//130~139
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 140 && i < 150) {//140~149
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 150 && i < 160) {//150~159
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 160 && i < 170) {//160~169
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 170 && i < 180) {//170~179
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 180 && i < 190) {//180~189
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 190 && i < 200) {//190~199
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 200 && i < 210) {//200~209
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 210 && i < 220) {//210~219
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else if (i >= 220 && i < 230) {
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off";
			} else if (i >= 230 && i < 240) {
				transform.parent.GetChild (i).gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_Off_2";
			} else {
				print (i.ToString ());
			}
		}

		// This runs after the loop, so this button's On sprite overrides the Off sprite the loop
		// just gave it.
		gameObject.GetComponent<UISprite> ().spriteName = "MenuSub_On";
	}

	public void TextLoad ()
	{
		if (TouchControl.oneThis.Banner) {
			TouchControl.oneThis.Banner.SetActive (false);
		}
		if (TouchControl.oneThis.CopyRight) {
			TouchControl.oneThis.CopyRight.SetActive (false);
		}
		PathBuilderKor = new StringBuilder ();
		PathBuilderEng = new StringBuilder ();
		PathBuilderChn = new StringBuilder ();
		// The title and panel fields are re-read from TouchControl.oneThis on every call, which
		// overwrites any values set in the inspector.
		TitleKorUl = TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ();
		TitleEngUl = TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ();
		TitleChnUl = TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ();

KorUl = TouchControl.oneThis.KorUl;
EngUl = TouchControl.oneThis.EngUl;
ChnUl = TouchControl.oneThis.ChnUl;

		// Builds paths such as "Kor/EX-HN3" from the folder name, CurKRName and No. The same name
		// and number are used for all three folders.
		PathBuilderKor.Append ("Kor/").Append (CurKRName).Append (No.ToString ());
		string KorFilepath = PathBuilderKor.ToString ();
		PathBuilderEng.Append ("Eng/").Append (CurKRName).Append (No.ToString ());
		string EngFilepath = PathBuilderEng.ToString ();
		PathBuilderChn.Append ("Chn/").Append (CurKRName).Append (No.ToString ());
		string ChnFilepath = PathBuilderChn.ToString ();
		KorAsset = (TextAsset)Resources.Load (KorFilepath);
		EngAsset = (TextAsset)Resources.Load (EngFilepath);
		ChnAsset = (TextAsset)Resources.Load (ChnFilepath);
		// The indexing below needs at least four parts per asset; with fewer, it throws before the
		// remaining panels are filled.
		KorTextParts = KorAsset.text.Split ('$');
		EngTextParts = EngAsset.text.Split ('$');
		ChnTextParts = ChnAsset.text.Split ('$');

		// Each panel is switched on and filled in turn. The language branch at the end then hides
		// the two panels that do not match. If LanguageSet.Language is none of "Kor", "Eng" or
		// "Chn", all three panels stay visible.
		TitleKorUl.text = KorTextParts [0];
		KorUl.SetActive (true);
		TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().text = string.Empty;
		// Kor and Chn body text goes through TextAlign, which inserts line breaks based on
		// measured width. Eng text is assigned as it is.
		TextAlign (TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> (), KorTextParts [1]);
		TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().text = string.Empty;
		TextAlign (TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> (), KorTextParts [2]);
		TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().text = string.Empty;
		TextAlign (TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> (), KorTextParts [3]);
		// Resets the scroll view to its top before the layout is redone, so a new point never
		// opens partway down.
		KorUl.transform.parent.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
		KorUl.GetComponent<AlignText> ().DoAlignText ();
		TitleEngUl.text = EngTextParts [0];
		EngUl.SetActive (true);
		TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().text = EngTextParts [1];
		TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().text = EngTextParts [2];
		TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().text = EngTextParts [3];
		EngUl.transform.parent.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
		EngUl.GetComponent<AlignText> ().DoAlignText ();
		TitleChnUl.text = ChnTextParts [0];
		ChnUl.gameObject.SetActive (true);
		TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().text = string.Empty;
		TextAlign (TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> (), ChnTextParts [1]);
		TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().text = string.Empty;
		TextAlign (TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> (), ChnTextParts [2]);
		TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().text = string.Empty;
		TextAlign (TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> (), ChnTextParts [3]);
		ChnUl.transform.parent.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
		ChnUl.GetComponent<AlignText> ().DoAlignText ();
		// The title colour comes from TitleColor slots 0 to 4, chosen by group name. Any other
		// name keeps the colour the title already had. The six body labels of the active language
		// are always set to black.
		if (LanguageSet.Language == "Kor") {
			if (CurKRName == "EX-HN") {
				TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [0];
			} else if (CurKRName == "EX-CA") {
				TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [1];
			} else if (CurKRName == "EX-B") {
				TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [2];
			} else if (CurKRName == "EX-UE") {
				TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [3];
			} else if (CurKRName == "EX-LE") {
				TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [4];
			}
			TouchControl.oneThis.Kr_01Location1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Kr_02Character1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Kr_03Indications1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().color = Color.black;
			EngUl.SetActive (false);
			ChnUl.SetActive (false);
		} else if (LanguageSet.Language == "Eng") {
			if (CurKRName == "EX-HN") {
				TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [0];
			} else if (CurKRName == "EX-CA") {
				TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [1];
			} else if (CurKRName == "EX-B") {
				TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [2];
			} else if (CurKRName == "EX-UE") {
				TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [3];
			} else if (CurKRName == "EX-LE") {
				TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [4];
			}
			TouchControl.oneThis.En_01Location1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.En_02Character1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.En_03Indications1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().color = Color.black;
			KorUl.SetActive (false);
			ChnUl.SetActive (false);
		} else if (LanguageSet.Language == "Chn") {
			if (CurKRName == "EX-HN") {
				TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [0];
			} else if (CurKRName == "EX-CA") {
				TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [1];
			} else if (CurKRName == "EX-B") {
				TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [2];
			} else if (CurKRName == "EX-UE") {
				TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [3];
			} else if (CurKRName == "EX-LE") {
				TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = TouchControl.oneThis.TitleColor [4];
			}
			TouchControl.oneThis.Ch_01Location1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Ch_02Character1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Ch_03Indications1.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().color = Color.black;
			TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().color = Color.black;
			KorUl.SetActive (false);
			EngUl.SetActive (false);
		}
	}

	void TextAlign (UILabel label, string text)
	{
		// Measures text by writing it into the shared TempLabel and reading its width. This relies
		// on that width following the text just assigned.
		TouchControl.oneThis.TempLabel.text = string.Empty;
		AlignSB = new StringBuilder ();
		// Works line by line. A line narrower than label.width - 20 is kept whole, and a wider one
		// is wrapped by TextAlignLong. A line break is added after every line except the last; for
		// example, "ab\ncd" with both lines short stays two lines with no trailing break.
		for (int i=0; i<text.Split ('\n').Length; i++) {
			TouchControl.oneThis.TempLabel.text = text.Split ('\n') [i];
			if (TouchControl.oneThis.TempLabel.width < label.width - 20) {
				if (i < text.Split ('\n').Length - 1) {
					AlignSB.Append (TouchControl.oneThis.TempLabel.text).AppendLine ();
				} else {
					AlignSB.Append (TouchControl.oneThis.TempLabel.text);
				}
			} else if (TouchControl.oneThis.TempLabel.width >= label.width - 20) {
				AlignSB.Append (TextAlignLong (label, text.Split ('\n') [i]));
				if (i < text.Split ('\n').Length - 1) {
					AlignSB.AppendLine ();
				}
			}
		}
		// The label is written once, only after every line has been processed.
		label.text = AlignSB.ToString ();
	}

	/// <summary>
	/// Empties the three body labels of each panel, re-runs the layout and scrolls each panel to
	/// the top. The title labels are only re-bound, not cleared, and all three panels are left
	/// active.
	/// </summary>
	public void TextClear ()
	{
TitleKorUl = TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ();
TitleEngUl = TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ();
		TitleChnUl = TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ();
		KorUl = TouchControl.oneThis.KorUl;
		EngUl = TouchControl.oneThis.EngUl;
		ChnUl = TouchControl.oneThis.ChnUl;

		KorUl.SetActive (true);
		TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().text = string.Empty;
		KorUl.GetComponent<AlignText> ().DoAlignText ();
		KorUl.transform.parent.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
		EngUl.SetActive (true);
		TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().text = string.Empty;
		EngUl.GetComponent<AlignText> ().DoAlignText ();
		EngUl.transform.parent.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
		ChnUl.gameObject.SetActive (true);
		TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().text = string.Empty;
		TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().text = string.Empty;
		ChnUl.GetComponent<AlignText> ().DoAlignText ();
		ChnUl.transform.parent.GetComponent<UIScrollView> ().SetDragAmount (0, 0, false);
	}

	/// <summary>
	/// Wraps one over-wide line one character at a time. Each character is appended and the text so
	/// far is measured; when the width passes label.width - 20, a line break goes after that
	/// character, so the character that overflows stays on the line it overflowed.
	/// </summary>
	string TextAlignLong (UILabel label, string text)
	{
		AlignLongSB = new StringBuilder ();
		WritingLineText = new StringBuilder ();
		TouchControl.oneThis.TempLabel.text = string.Empty;
		for (int i=0; i<text.Length; i++) {
			AlignLongSB.Append (text.Substring (i, 1));
			TouchControl.oneThis.TempLabel.text = AlignLongSB.ToString ();
			if (TouchControl.oneThis.TempLabel.width > label.width - 20) {
				AlignLongSB.AppendLine ();
				WritingLineText.Append (AlignLongSB.ToString ());
				// The builder is emptied and TempLabel is reset to empty with zero width, so the
				// next character is measured from a fresh start.
				AlignLongSB.Length = 0;
				TouchControl.oneThis.TempLabel.text = string.Empty; 
				TouchControl.oneThis.TempLabel.width = 0;
			}
		}
		// Whatever is left after the last break is appended with no trailing newline. An empty
		// input returns an empty string.
		WritingLineText.Append (AlignLongSB.ToString ());
		tempText = WritingLineText.ToString ();
		TouchControl.oneThis.TempLabel.text = string.Empty;
		return tempText;
	}
	//ruller setting
	void RulerSet ()
	{
		// Hides every object in Rullers.
		for (int i=0; i<TouchControl.oneThis.Rullers.Length; i++) {
			TouchControl.oneThis.Rullers [i].SetActive (false);
		}
	}

	public void Focusing ()
	{
		// The lookup always goes through the "R" node, whatever the direction. Both MeriPointRoot
		// and the child named CurKRName must exist.
		KHroot = MeriPointRoot.transform.FindChild (CurKRName).FindChild ("R").gameObject;
		TouchControl.SelectKHNum = No;
		TouchControl.SelectKRName = CurKRName;
		// With "R", tCollider is the point itself, and tCollider2 is its Opposite, or the point
		// itself when it has none.
		if (TouchControl.KHDirection == "R") {
			TouchControl.oneThis.tCollider = KHroot.transform.FindChild (No.ToString ()).gameObject;
			if (TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().Opposite) {
				TouchControl.oneThis.tCollider2 = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().Opposite;
			} else if (!TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().Opposite) {
				TouchControl.oneThis.tCollider2 = TouchControl.oneThis.tCollider;
			}
		} else if (TouchControl.KHDirection == "L") {
			if (KHroot.transform.FindChild (No.ToString ()).gameObject.GetComponent<KyungHyulPointB> ().Opposite) {
				TouchControl.oneThis.tCollider = KHroot.transform.FindChild (No.ToString ()).gameObject.GetComponent<KyungHyulPointB> ().Opposite;
			} else if (!KHroot.transform.FindChild (No.ToString ()).gameObject.GetComponent<KyungHyulPointB> ().Opposite) {
				TouchControl.oneThis.tCollider = KHroot.transform.FindChild (No.ToString ()).gameObject;
			}
			if (TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().Opposite) {
				TouchControl.oneThis.tCollider2 = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().Opposite;
			} else if (!TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().Opposite) {
				TouchControl.oneThis.tCollider2 = TouchControl.oneThis.tCollider;
			}
		}

		// Called only after both colliders are set, since FocusOn works from TouchControl's state.
		TouchControl.oneThis.FocusOn ();
	}

	public void KHHistory ()
	{
		// Stores the entry as "name$direction$number", for example "EX-B$R$5".
		TapHistory.oneThis.KHList.Add (CurKRName + "$" + TouchControl.KHDirection + "$" + No.ToString ());
		if (TapHistory.oneThis.Order > 0) {
			// When Order is above zero, removes the Order entries that sit just before the new
			// one. For example, with Count 5 after the add and Order 2, RemoveRange(2, 2) drops
			// indices 2 and 3 and keeps the new entry last. Order then returns to 0.
			TapHistory.oneThis.KHList.RemoveRange (TapHistory.oneThis.KHList.Count - 1 - TapHistory.oneThis.Order, TapHistory.oneThis.Order); 
			TapHistory.oneThis.Order = 0;
		}
	}

	void TagCon ()
	{
		// First sets every tag material to half alpha, then raises the selected point's tags back
		// to full alpha. This reads tCollider, so it depends on Focusing having run.
		tempTags = TouchControl.oneThis.AllTags;
		for (int i=0; i<tempTags.Length; i++) {
			for (int k=0; k<tempTags[i].transform.GetComponent<Renderer>().materials.Length; k++) {
				Color c = tempTags [i].transform.GetComponent<Renderer>().materials [k].color;
				tempTags [i].transform.GetComponent<Renderer>().materials [k].color =	new Color (c.r, c.g, c.b, 0.5f);
			}
		}
		//KH Kor Tag
		TagObj = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().TagObjKor;
		for (int i=0; i<TagObj.GetComponent<Renderer>().materials.Length; i++) {
			Color c = TagObj.GetComponent<Renderer>().materials [i].color;
			TagObj.GetComponent<Renderer>().materials [i].color = new Color (c.r, c.g, c.b, 1f);
		}
		//KH Eng Tag
		TagObj = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().TagObjEng;
		for (int i=0; i<TagObj.GetComponent<Renderer>().materials.Length; i++) {
			Color c = TagObj.GetComponent<Renderer>().materials [i].color;
			TagObj.GetComponent<Renderer>().materials [i].color = new Color (c.r, c.g, c.b, 1f);
		}
		//KH Chn Tag
		TagObj = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB> ().TagObjChn;
		// A Chn tag with children has each child's renderer raised; without children, its own
		// renderer is raised instead.
		if (TagObj.transform.childCount > 0) {
			for (int i=0; i<TagObj.transform.childCount; i++) {
				for (int k=0; k<TagObj.transform.GetChild (i).GetComponent<Renderer>().materials.Length; k++) {
					Color c = TagObj.transform.GetChild (i).GetComponent<Renderer>().materials [k].color;
					TagObj.transform.GetChild (i).GetComponent<Renderer>().materials [k].color = new Color (c.r, c.g, c.b, 1f);
				}
			}

		} else {
			for (int i=0; i<TagObj.GetComponent<Renderer>().materials.Length; i++) {
				Color c = TagObj.GetComponent<Renderer>().materials [i].color;
				TagObj.GetComponent<Renderer>().materials [i].color = new Color (c.r, c.g, c.b, 1f);
			}
		}
	}

	void OnClick ()
	{
		// Pushes TouchControl's drag, tap and two-finger gate times 0.25 seconds past now; for
		// example, a click at Time.time 10 gives 10.25. The same three values are set on drag.
		TouchControl.nextDragTime = Time.time + 0.25f;
		TouchControl.nextTapTime = Time.time + 0.25f;
		TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
	}

	void OnDrag ()
	{
		TouchControl.nextDragTime = Time.time + 0.25f;
		TouchControl.nextTapTime = Time.time + 0.25f;
		TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
	}

	void OnHover ()
	{
		// Pushes the pinch gate 0.5 seconds past the current time while the pointer hovers over
		// this button.
		TouchControl.PinchTime = Time.time + 0.5f;
	}
}
