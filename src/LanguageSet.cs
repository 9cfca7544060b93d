/*
 * Switches the on-screen text, buttons and 3D tags between Korean, English and Chinese. Start puts
 * the screen into its Korean default by colouring the title labels and the three text panels.
 * KorSet, EngSet and ChnSet each store the choice in the static Language field, recolour the title
 * labels with a highlight picked from the current region name, and leave only the chosen
 * language's text panel visible. They then run the same helpers in a fixed order to update
 * buttons, tags, tab labels, sub-button keywords, the sub-menu title and the touched-button
 * labels. Most of the objects they change belong to the TouchControl.oneThis singleton, and the
 * region comes from khClick.CurKRName.
 */
using UnityEngine;
using System.Text;

/// <summary>
/// Each instance stands for one language choice: ThisBtn and ThisJmsTags belong to its own
/// language, and the Other fields belong to the two languages it must switch off.
/// </summary>
public class LanguageSet : MonoBehaviour {
	/// <summary>
	/// Static, so every instance and every helper sees the last choice; it holds "Kor", "Eng" or
	/// "Chn", and TapButtonSet2 and TouchedBtnSet build child names from it.
	/// </summary>
	public static string Language;
	public GameObject ThisBtn;
	public GameObject OtherBtn1;
	public GameObject OtherBtn2;
	/// <summary>
	/// Whole groups of tag objects: TagSet switches every entry of ThisJmsTags on and every entry
	/// of the two Other arrays off.
	/// </summary>
	public GameObject[] ThisJmsTags;
	public GameObject[] OtherJmsTags1;
	public GameObject[] OtherJmsTags2;

	/// <summary>
	/// Any value assigned in the inspector is replaced in Start, which looks these labels up by
	/// Unity tag.
	/// </summary>
	public UILabel TitleKorUl;
	public UILabel TitleEngUl;
	public UILabel TitleChnUl;
	/// <summary>
	/// Start uses these panel references only for the initial colours; the three language setters
	/// work on the panel references held by TouchControl.oneThis.
	/// </summary>
	public GameObject KorUl;
	public GameObject EngUl;
	public GameObject ChnUl;

	/// <summary>
	/// Tab buttons sit under this root, and SubMenuTitleSet also looks up the child whose name
	/// equals the current region name.
	/// </summary>
	public Transform TapRoot;
	/// <summary>
	/// Each child is a keyword button whose first child holds the UILabel; that label's GameObject
	/// name is the key looked up in the Keywords file, and the button carries a khClick component
	/// with the number No.
	/// </summary>
	public Transform SubBtnRoot;
	public Transform SubBtnRoot2;
	/// <summary>
	/// Each child groups one label object per language, named "Kor", "Eng" and "Chn", and
	/// TouchedBtnSet switches between them.
	/// </summary>
	public Transform TouchedGrid;

	/// <summary>
	/// Each language setter overwrites this with a region colour from
	/// TouchControl.oneThis.TitleColor before it uses it, so the inspector value counts only until
	/// the first switch or for regions that none of the branches name.
	/// </summary>
	public Color OnColor;
	public Color OffColor;

	public Transform CombiGridRoot;
	public string CombiLangName;

	private TextAsset KeyWordsfile;
	/// <summary>
	/// SubBtnSet rebuilds this on every call, one entry per line of the Keywords text asset.
	/// </summary>
	public string[] KHPKeyword;

	/// <summary>
	/// Reused buffer for building numbered labels; SubBtnSet empties it after each label is written
	/// so one label's text never carries into the next.
	/// </summary>
	private StringBuilder lbn;

	public UILabel SubTitleLabel;
	public UILabel SubTitleLabel2;
	/// <summary>
	/// Scratch array that TagSet reuses for each of the three tag lookups in turn.
	/// </summary>
	private GameObject[] tempTags;
	private GameObject TagObj;
	public string TagName;
	public string OtherTagName1;
	public string OtherTagName2;
	/// <summary>
	/// Sets up the Korean default without calling the helpers. Korean is the only highlighted
	/// title, the Korean body lines ("2") get OnColor, the Korean headings ("1") get OffColor, and
	/// every English and Chinese line gets OffColor.
	/// </summary>
	private void Start() {
		TitleKorUl = GameObject.FindGameObjectWithTag ("TitleKorUl").GetComponent<UILabel> ();
		TitleEngUl = GameObject.FindGameObjectWithTag ("TitleEngUl").GetComponent<UILabel> ();
		TitleChnUl = GameObject.FindGameObjectWithTag ("TitleChnUl").GetComponent<UILabel> ();

		TitleEngUl.color = OffColor;
		TitleChnUl.color = OffColor;
		TitleKorUl.color = OnColor;


		// Each path Text/<section>/<1 or 2> must exist under the panel, because FindChild returns
		// null for a missing child and the chained GetComponent call would then throw.
		EngUl.transform.FindChild ("Text").FindChild ("01Location").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		EngUl.transform.FindChild ("Text").FindChild ("01Location").FindChild ("2").GetComponent<UILabel> ().color = OffColor;
		EngUl.transform.FindChild ("Text").FindChild ("02Character").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		EngUl.transform.FindChild ("Text").FindChild ("02Character").FindChild ("2").GetComponent<UILabel> ().color = OffColor;
		EngUl.transform.FindChild ("Text").FindChild ("03Indications").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		EngUl.transform.FindChild ("Text").FindChild ("03Indications").FindChild ("2").GetComponent<UILabel> ().color = OffColor;


		ChnUl.transform.FindChild ("Text").FindChild ("01Location").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		ChnUl.transform.FindChild ("Text").FindChild ("01Location").FindChild ("2").GetComponent<UILabel> ().color = OffColor;
		ChnUl.transform.FindChild ("Text").FindChild ("02Character").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		ChnUl.transform.FindChild ("Text").FindChild ("02Character").FindChild ("2").GetComponent<UILabel> ().color = OffColor;
		ChnUl.transform.FindChild ("Text").FindChild ("03Indications").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		ChnUl.transform.FindChild ("Text").FindChild ("03Indications").FindChild ("2").GetComponent<UILabel> ().color = OffColor;


		KorUl.transform.FindChild ("Text").FindChild ("01Location").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		KorUl.transform.FindChild ("Text").FindChild ("01Location").FindChild ("2").GetComponent<UILabel> ().color = OnColor;
		KorUl.transform.FindChild ("Text").FindChild ("02Character").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		KorUl.transform.FindChild ("Text").FindChild ("02Character").FindChild ("2").GetComponent<UILabel> ().color = OnColor;
		KorUl.transform.FindChild ("Text").FindChild ("03Indications").FindChild ("1").GetComponent<UILabel> ().color = OffColor;
		KorUl.transform.FindChild ("Text").FindChild ("03Indications").FindChild ("2").GetComponent<UILabel> ().color = OnColor;

		// Start sets this last, so it matches the Korean state set up above.
		Language = "Kor";
	}
	
	/// <summary>
	/// Applies the Korean state. The steps run in a set order: pick the highlight colour, recolour
	/// the titles, hide the other panels' text, show the Korean text, deactivate the other panels,
	/// reset the scrolling, then run the helpers.
	/// </summary>
	public void KorSet() {
		Language = "Kor";
		// The region name picks TitleColor index 0 to 4, for example "EX-B" picks index 2; if the
		// name matches none of the five, OnColor keeps whatever value it had before.
		if(khClick.CurKRName == "EX-HN") OnColor = TouchControl.oneThis.TitleColor[0];
		else if(khClick.CurKRName == "EX-CA") OnColor = TouchControl.oneThis.TitleColor[1];
		else if(khClick.CurKRName == "EX-B") OnColor = TouchControl.oneThis.TitleColor[2];
		else if(khClick.CurKRName == "EX-UE") OnColor = TouchControl.oneThis.TitleColor[3];
		else if(khClick.CurKRName == "EX-LE") OnColor = TouchControl.oneThis.TitleColor[4];

		TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = OffColor;
		TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = OffColor;
		TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = OnColor;

		// English
		TouchControl.oneThis.EngUl.SetActive (true);
		// Each panel is switched on before its labels are recoloured, and near the end the two
		// panels not in use are switched off again. Color.clear hides these English lines without
		// removing their text.
		TouchControl.oneThis.En_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().color = Color.clear;

		// Chinese 
		TouchControl.oneThis.ChnUl.SetActive (true);
		TouchControl.oneThis.Ch_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().color = Color.clear;

		// Korean
		TouchControl.oneThis.KorUl.SetActive (true);
		// Each Korean section is a heading ("1") above a body ("2"); both become black, and then
		// the heading is hidden when the body is empty. For example, if the Character body has no
		// text, only that section's heading goes clear and the other sections stay visible.
		TouchControl.oneThis.Kr_01Location1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().color = Color.black;
		if(TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.Kr_01Location1.GetComponent<UILabel> ().color = Color.clear;

		TouchControl.oneThis.Kr_02Character1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.Kr_02Character1.GetComponent<UILabel> ().color = Color.clear;
		
		TouchControl.oneThis.Kr_03Indications1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.Kr_03Indications1.GetComponent<UILabel> ().color = Color.clear;

		// After this step only the Korean panel is still active.
		TouchControl.oneThis.EngUl.SetActive (false);
		TouchControl.oneThis.ChnUl.SetActive (false);
		// All three scroll views are sent back to the top and all three panels are realigned,
		// including the inactive ones, so any panel shown later starts from the same position.
		TouchControl.oneThis.KorUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.KorUl.GetComponent<AlignText>().DoAlignText();
		TouchControl.oneThis.EngUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.EngUl.GetComponent<AlignText>().DoAlignText();
		TouchControl.oneThis.ChnUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.ChnUl.GetComponent<AlignText>().DoAlignText();

		// These helpers all read the static Language assigned at the top of this method, so that
		// assignment has to come first.
		ButtonSet ();			
		TagSet();
		TapButtonSet ();
		SubBtnSet ();
		SubMenuTitleSet ();

		// The static field is passed in as the argument, and its value is one of "Kor", "Eng" or
		// "Chn", which TouchedBtnSet uses as a child name.
		TouchedBtnSet (Language);

		// Runs last, after SubBtnSet has written the new numbered text into the sub-button labels.
		SpacingSet ();
	}
	/// <summary>
	/// Mirrors KorSet for English: it clears the Chinese and Korean lines, blacks out the English
	/// ones and leaves only the English panel active. It does not call SpacingSet and instead sets
	/// every sub-button label's spacing to zero.
	/// </summary>
	public void EngSet() {
		Language = "Eng";
		
		if(khClick.CurKRName == "EX-HN") OnColor = TouchControl.oneThis.TitleColor[0];
		else if(khClick.CurKRName == "EX-CA") OnColor = TouchControl.oneThis.TitleColor[1];
		else if(khClick.CurKRName == "EX-B") OnColor = TouchControl.oneThis.TitleColor[2];
		else if(khClick.CurKRName == "EX-UE") OnColor = TouchControl.oneThis.TitleColor[3];
		else if(khClick.CurKRName == "EX-LE") OnColor = TouchControl.oneThis.TitleColor[4];

		
		TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = OffColor;
		TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = OffColor;
		TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = OnColor;
		
		// Chinese 
		TouchControl.oneThis.ChnUl.SetActive (true);
		TouchControl.oneThis.Ch_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().color = Color.clear;

		// Korean
		TouchControl.oneThis.KorUl.SetActive (true);
		TouchControl.oneThis.Kr_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().color = Color.clear;

		// English
		TouchControl.oneThis.EngUl.SetActive (true);
		TouchControl.oneThis.En_01Location1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.En_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_02Character1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.En_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_03Indications1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.En_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		
		TouchControl.oneThis.KorUl.SetActive (false);
		TouchControl.oneThis.ChnUl.SetActive (false);
		TouchControl.oneThis.KorUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.KorUl.GetComponent<AlignText>().DoAlignText();
		TouchControl.oneThis.EngUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.EngUl.GetComponent<AlignText>().DoAlignText();
		TouchControl.oneThis.ChnUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.ChnUl.GetComponent<AlignText>().DoAlignText();

		ButtonSet ();			
		TagSet();
		TapButtonSet ();
		SubBtnSet ();
		SubMenuTitleSet ();
		
		TouchedBtnSet (Language);

		// Every sub-button label gets a floatSpacingX of 0, whatever its width.
		for(int i = 0 ; i < SubBtnRoot.childCount ; i++){
			
			SubBtnRoot.GetChild(i).GetChild(0).GetComponent<UILabel>().floatSpacingX=0;
		if(SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width>=130&&SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width<135){
			}
		}
	}

	/// <summary>
	/// Mirrors KorSet for Chinese, leaving only the Chinese panel active, and like KorSet it ends
	/// with SpacingSet.
	/// </summary>
	public void ChnSet() {
		Language = "Chn";
		if(khClick.CurKRName == "EX-HN") OnColor = TouchControl.oneThis.TitleColor[0];
		else if(khClick.CurKRName == "EX-CA") OnColor = TouchControl.oneThis.TitleColor[1];
		else if(khClick.CurKRName == "EX-B") OnColor = TouchControl.oneThis.TitleColor[2];
		else if(khClick.CurKRName == "EX-UE") OnColor = TouchControl.oneThis.TitleColor[3];
		else if(khClick.CurKRName == "EX-LE") OnColor = TouchControl.oneThis.TitleColor[4];

		TouchControl.oneThis.TitleKorUl.GetComponent<UILabel> ().color = OffColor;
		TouchControl.oneThis.TitleEngUl.GetComponent<UILabel> ().color = OffColor;
		TouchControl.oneThis.TitleChnUl.GetComponent<UILabel> ().color = OnColor;
		
		// English
		TouchControl.oneThis.EngUl.SetActive (true);
		TouchControl.oneThis.En_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_01Location2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_02Character2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.En_03Indications2.GetComponent<UILabel> ().color = Color.clear;

		// Korean
		TouchControl.oneThis.KorUl.SetActive (true);
		TouchControl.oneThis.Kr_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_02Character2.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Kr_03Indications2.GetComponent<UILabel> ().color = Color.clear;

		// Chinese 
		TouchControl.oneThis.ChnUl.SetActive (true);
		TouchControl.oneThis.Ch_01Location1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.Ch_01Location2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.Ch_01Location1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_02Character1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.Ch_02Character2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.Ch_02Character1.GetComponent<UILabel> ().color = Color.clear;
		TouchControl.oneThis.Ch_03Indications1.GetComponent<UILabel> ().color = Color.black;
		TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().color = Color.black;
		if (TouchControl.oneThis.Ch_03Indications2.GetComponent<UILabel> ().text == string.Empty) TouchControl.oneThis.Ch_03Indications1.GetComponent<UILabel> ().color = Color.clear;
		
		TouchControl.oneThis.KorUl.SetActive (false);
		TouchControl.oneThis.EngUl.SetActive (false);
		TouchControl.oneThis.KorUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.KorUl.GetComponent<AlignText>().DoAlignText();
		TouchControl.oneThis.EngUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.EngUl.GetComponent<AlignText>().DoAlignText();
		TouchControl.oneThis.ChnUl.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0,0, false);
		TouchControl.oneThis.ChnUl.GetComponent<AlignText>().DoAlignText();

		ButtonSet ();			
		TagSet();
		TapButtonSet ();
		SubBtnSet ();
		SubMenuTitleSet ();
		
		TouchedBtnSet (Language);

		SpacingSet ();

		
	}

	/// <summary>
	/// Picks letter spacing from each sub-button label's width. Labels from 140 up to, but not
	/// including, 160 get -1.88, and every other width gets 0. For example, a width of 150 gives
	/// -1.88, while 139 and 160 both give 0.
	/// </summary>
	private void SpacingSet()
	{
		for(int i = 0 ; i < SubBtnRoot.childCount ; i++){
			
			
						if(SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width>=126&&SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width<135){
								SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().floatSpacingX = (0);
						}else if(SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width>=135&&SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width<140){
				
								SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().floatSpacingX = 0;
						}else if(SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width>=140&&SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width<160){
				
								SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().floatSpacingX = -1.88f;
						}else if(SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().width>=160){
				
								SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().floatSpacingX = 0;
						}else{
				
								SubBtnRoot.GetChild (i).GetChild (0).GetComponent<UILabel> ().floatSpacingX = 0;
						}
		}
	}

	/// <summary>
	/// Shows the "On" child of this language's button and hides it on the two other buttons; each
	/// of the three buttons must have a child named "On".
	/// </summary>
	private void ButtonSet()
	{
		ThisBtn.transform.FindChild ("On").gameObject.SetActive(true);
		OtherBtn1.transform.FindChild ("On").gameObject.SetActive(false);
		OtherBtn2.transform.FindChild ("On").gameObject.SetActive(false);
	}

	/// <summary>
	/// Visits every tab under TapRoot except the child named "Scroll View", which is not a tab.
	/// </summary>
	private void TapButtonSet()
	{
		for (int i = 0; i < TapRoot.childCount; i++) {
			if(TapRoot.GetChild(i).name != "Scroll View") TapButtonSet2(TapRoot.GetChild(i));
				}
	}

	/// <summary>
	/// Hides every child of the tab except "ColorLine", "On" and "Number", then shows the child
	/// named Language plus "Label". For example, with Language "Eng" that child is "EngLabel", and
	/// it must exist or FindChild returns null and the call throws.
	/// </summary>
	private void TapButtonSet2(Transform TapBtn)
	{
		for (int i = 0; i < TapBtn.childCount; i++) {

			if(TapBtn.GetChild(i).name != "ColorLine" && TapBtn.GetChild(i).name != "On" && TapBtn.GetChild(i).name != "Number")
			TapBtn.GetChild(i).gameObject.SetActive(false);
		}
		TapBtn.FindChild (Language+"Label").gameObject.SetActive(true);
	}

	// Set the Title of the Sub Menu Bar
	private void SubMenuTitleSet()
	{
		// With no region chosen yet there is no tab to read a title from, so the title is left as
		// it is.
		if (khClick.CurKRName == null) 
		return;
		
		// The position and colour are reset on every call, so a title shifted for a two-line
		// English name does not stay shifted for the next one.
		SubTitleLabel.transform.localPosition = new Vector3(0f, 1f, 0f);
		SubTitleLabel.color = Color.white;


		if (Language == "Kor")
		{
			// Reads the Korean title from the btnControl on the tab named after the region; that
			// tab must exist under TapRoot.
			SubTitleLabel.text = TapRoot.FindChild(khClick.CurKRName).gameObject.GetComponent<btnControl>().SubTitleKor;
		}
		else if (Language == "Chn")
		{
			SubTitleLabel.text = TapRoot.FindChild(khClick.CurKRName).gameObject.GetComponent<btnControl>().SubTitleChn;
		}
		else if (Language == "Eng")
		{
			// English titles are fixed strings chosen by region name; any other region name leaves
			// the text unchanged, apart from the position and colour reset above.
			StringBuilder sb = new StringBuilder();
			if (khClick.CurKRName == "EX-HN") 
			{
				SubTitleLabel.text = "Head & Neck";
			}
			else if (khClick.CurKRName == "EX-CA")
			{
				sb.Append("Chest &").AppendLine().Append("Abdomen");
				SubTitleLabel.text = sb.ToString();
				// The two-line titles ("Chest &" / "Abdomen", "Upper" / "Lower" with
				// "Extremities") are moved 3.5 units left, and the one-line titles keep x at 0.
				SubTitleLabel.transform.localPosition = new Vector3(-3.5f, 1f, 0f);
			}
			else if (khClick.CurKRName == "EX-B")
			{
				SubTitleLabel.text = "Back";
			}
			else if (khClick.CurKRName == "EX-UE")
			{
				sb.Append("Upper").AppendLine().Append("Extremities");
				SubTitleLabel.text = sb.ToString();
				SubTitleLabel.transform.localPosition = new Vector3(-3.5f, 1f, 0f);
			}
			else if (khClick.CurKRName == "EX-LE")
			{
				sb.Append("Lower").AppendLine().Append("Extremities");
				SubTitleLabel.text = sb.ToString();
				SubTitleLabel.transform.localPosition = new Vector3(-3.5f, 1f, 0f);
			}
		}
		
	}

	// for Sub keyword Btn language sets
	private void SubBtnSet()
	{
		// The Keywords text asset is loaded from Resources and split again on every language
		// switch, so edits to that file need no other change here.
		KeyWordsfile = (TextAsset)Resources.Load("Keywords");
		// Splits only on '\n'; each line holds '$'-separated fields, with field 0 as the key and
		// fields 1 and 2 used for Korean and Chinese.
		KHPKeyword = KeyWordsfile.text.Split('\n');

		lbn = new StringBuilder();

			if (Language == "Kor") {
			for (int i = 0; i < KHPKeyword.Length; i++) {
				for (int j = 0; j < SubBtnRoot.childCount; j++) {
					// Compares every keyword line with every sub-button, matching the label
					// GameObject's name to field 0. A matched line needs a second field for Korean
					// and a third for Chinese, and if several lines share one key, the last of
					// them wins.
					if (SubBtnRoot.GetChild (j).GetChild (0).name == KHPKeyword [i].Split ('$') [0]) {
						// Builds "<No>. <field 1>". For example, a button with No 3 and the line
						// "A$B$C" gets "3. B".
						string resultLabelText = lbn.Append (SubBtnRoot.GetChild (j).GetComponent<khClick> ().No.ToString ())
 						.Append (". ")
						.Append (KHPKeyword [i].Split ('$') [1]).ToString ();
	             		SubBtnRoot.GetChild (j).GetChild (0).GetComponent<UILabel> ().text = resultLabelText;
	             		// Empties the shared buffer so that the next matched button starts from an
	             		// empty string.
	             		lbn.Length = 0;
					}
				}
			}
		} else if (Language == "Eng") {
			for (int i = 0; i < KHPKeyword.Length; i++) {
				for (int j = 0; j < SubBtnRoot.childCount; j++) {
					if (SubBtnRoot.GetChild (j).GetChild (0).name == KHPKeyword [i].Split ('$') [0]) {
	             		// In English the label shows field 0, the key itself, without a number;
	             		// with the line "A$B$C" it reads "A".
	             		SubBtnRoot.GetChild (j).GetChild (0).GetComponent<UILabel>().text = KHPKeyword[i].Split('$')[0];
					}
				}
			}
		} else if (Language == "Chn") {
			for (int i = 0; i < KHPKeyword.Length; i++) {
				for (int j = 0; j < SubBtnRoot.childCount; j++) {
					if (SubBtnRoot.GetChild (j).GetChild (0).name == KHPKeyword [i].Split ('$') [0]) {
						// Same as the Korean branch but uses field 2, so a button with No 3 and
						// the line "A$B$C" gets "3. C".
						string resultLabelText = lbn.Append (SubBtnRoot.GetChild (j).GetComponent<khClick> ().No.ToString ())
						.Append (". ")
						.Append (KHPKeyword [i].Split ('$') [2]).ToString ();
						SubBtnRoot.GetChild (j).GetChild (0).GetComponent<UILabel> ().text = resultLabelText;
						lbn.Length = 0;
					}
				}
			}
		}
	}


	// Show the tags of the chosen language and highlight the touched point's tags
	private void TagSet()
	{
		// Show our Preferred Menu.
		for (int i = 0; i < ThisJmsTags.Length; i++) {
			ThisJmsTags[i].SetActive(true);
			
		}

		// Hide the other Menu
		for (int i = 0; i < OtherJmsTags1.Length; i++) {
			OtherJmsTags1[i].SetActive(false);
		}

		// Hide the other Menu
		for (int i = 0; i < OtherJmsTags2.Length; i++) {
			OtherJmsTags2[i].SetActive(false);
		}



		// Every tag in all three languages is first dimmed to alpha 0.5, keeping its RGB, on every
		// material of its renderer.
		tempTags = GameObject.FindGameObjectsWithTag("TagKor");
		for (int i = 0; i < tempTags.Length; i++) {
			for (int j=0; j<tempTags[i].GetComponent<Renderer>().materials.Length; j++)
			{
				Color c = tempTags[i].GetComponent<Renderer>().materials[j].color;
				tempTags[i].GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 0.5f);
			}
		}
		tempTags = GameObject.FindGameObjectsWithTag("TagEng");
		for (int i = 0; i < tempTags.Length; i++) {
			for (int j=0; j<tempTags[i].GetComponent<Renderer>().materials.Length; j++)
			{
				Color c = tempTags[i].GetComponent<Renderer>().materials[j].color;
				tempTags[i].GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 0.5f);
			}
		}
		tempTags = GameObject.FindGameObjectsWithTag("TagChn");
		for (int i = 0; i < tempTags.Length; i++) {
			for (int j=0; j<tempTags[i].GetComponent<Renderer>().materials.Length; j++)
			{
				Color c = tempTags[i].GetComponent<Renderer>().materials[j].color;
				tempTags[i].GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 0.5f);
			}
		}

		// If the last touched collider is not tagged "EXMP", every tag stays dimmed and no point
		// is highlighted.
		if(TouchControl.oneThis.tCollider.tag != "EXMP") return;

		// The touched point's Korean, English and Chinese tags are set back to full alpha, so that
		// one point stands out against the dimmed rest.
		TagObj = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().TagObjKor ;
		for (int j=0; j<TagObj.GetComponent<Renderer>().materials.Length; j++)
		{
			Color c = TagObj.GetComponent<Renderer>().materials[j].color;
			TagObj.GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 1f);
		}
		TagObj = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().TagObjEng;
		for (int j=0; j<TagObj.GetComponent<Renderer>().materials.Length; j++)
		{
			Color c = TagObj.GetComponent<Renderer>().materials[j].color;
			TagObj.GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 1f);
		}

		TagObj = TouchControl.oneThis.tCollider.GetComponent<KyungHyulPointB>().TagObjChn ;
		// A Chinese tag that has child objects is brightened through its children's renderers
		// only, while one without children is brightened through its own renderer.
		if (TagObj.transform.childCount > 0) {
			for (int i = 0; i < TagObj.transform.childCount; i++) {
				for (int j=0; j<TagObj.transform.GetChild(i).GetComponent<Renderer>().materials.Length; j++)
				{
					Color c = TagObj.transform.GetChild(i).GetComponent<Renderer>().materials[j].color;
					TagObj.transform.GetChild(i).GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 1f);
				}
			}
		} else {
			for (int j=0; j<TagObj.GetComponent<Renderer>().materials.Length; j++)
			{
				Color c = TagObj.GetComponent<Renderer>().materials[j].color;
				TagObj.GetComponent<Renderer>().materials[j].color = new Color(c.r, c.g, c.b, 1f);
			}
		}
	}

	// for touched button label Set
	private void TouchedBtnSet(string Language)
	{
		// In each group, every child is switched off and the child named after the language is
		// switched on. The result is that only that child stays active, and a group with no
		// children is left untouched.
		for(int i = 0 ; i < TouchedGrid.childCount ; i++){
			for(int j = 0 ; j < TouchedGrid.GetChild(i).childCount ; j++){				
				TouchedGrid.GetChild(i).GetChild(j).gameObject.SetActive(false);
				TouchedGrid.GetChild(i).FindChild(Language).gameObject.SetActive(true);
			}
		}	
	}

	// 두 손가락* 이벤트
	void OnClick()
	{
		// NGUI sends OnClick to this object when its button is tapped. Each of the three
		// TouchControl timing fields is set to 0.25 seconds after the current time.
		TouchControl.nextDragTime = Time.time + 0.25f;
		TouchControl.nextTapTime = Time.time + 0.25f;

		TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
	}

	/// <summary>
	/// A drag on the button sets the same three timing fields to the same 0.25-second value as a
	/// click does.
	/// </summary>
	void OnDrag()
	{
		TouchControl.nextDragTime = Time.time + 0.25f;
		TouchControl.nextTapTime = Time.time + 0.25f;
		
		TouchControl.nextTwoFingerDrag = Time.time + 0.25f;
	}
}
