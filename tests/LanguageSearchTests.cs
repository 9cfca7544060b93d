/*
 * Checks through the viewer's command session how a language button re-labels the interface, and
 * how typed text turns into a search list. Each test builds a fresh Viewer, drives it with click,
 * tap, type and wait commands, then reads scene objects by path and the static TouchControl,
 * TapHistory and SearchText state. The two helpers read tag dimming from material alpha and the
 * search list from the result grid's child names. Timing matters: some steps only show after the
 * given waits.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Switching the language, and searching the keywords.</summary>
public class LanguageSearchTests
{
    const string Grid = "/UI Root/SubMenu/Scroll View/KHUIGrid/";
    const string Results = "/UI Root/TopBar/SearchResults/SearchGrid";

    /// <summary>
    /// The material alpha shows a tag's state: 0.5 for a dimmed tag, 1 for the tag of the selected
    /// point.
    /// </summary>
    static float Alpha(string path) => Viewer.Get<Renderer>(path).sharedMaterial.color.a;

    /// <summary>
    /// Returns the result grid's child names in order, so the tests can check the order as well as
    /// the contents.
    /// </summary>
    static string[] Listed() => Enumerable.Range(0, Viewer.Find(Results).transform.childCount).Select(i => Viewer.Find(Results).transform.GetChild(i).name).ToArray();

    [Fact]
    public void A_language_button_switches_buttons_tags_tabs_panels_and_the_popup_list_with_no_point_selected()
    {
        Viewer viewer = new Viewer();
        Assert.Equal("Kor", LanguageSet.Language);
        Assert.True(Viewer.Find("/UI Root/TopBar/Kor/On").activeSelf);
        Assert.Equal(Color.black, TouchControl.oneThis.TitleKorUl.GetComponent<UILabel>().color);
        // A tap on EX-HN/R/8 opens the pop-up list without selecting a point, so the language
        // switch can be checked against an open list and no selection.
        Vector3 p = Camera.main.WorldToScreenPoint(Viewer.Find("/James/Extra Meridian/EX-HN/R/8").transform.position);
        // Invariant formatting keeps a decimal point in the coordinates whatever the machine's
        // culture is.
        viewer.Run(FormattableString.Invariant($"tap {p.x} {p.y}"), "click \"/UI Root/TopBar/Chn\"");
        Assert.Equal("Chn", LanguageSet.Language);
        Assert.True(Viewer.Find("/UI Root/TopBar/Chn/On").activeSelf);
        Assert.False(Viewer.Find("/UI Root/TopBar/Kor/On").activeSelf);
        Assert.True(Viewer.Find("/James/Tag/Chn").activeSelf);
        Assert.False(Viewer.Find("/James/Tag/Kor").activeSelf);
        Transform tags = Viewer.Find("/James/Tag/Chn").transform;
        // With no point selected, every tag in the Chinese set stays dimmed at 0.5.
        Assert.All(Enumerable.Range(0, tags.childCount), i => Assert.Equal(0.5f, tags.GetChild(i).GetComponent<Renderer>().sharedMaterial.color.a));
        Assert.True(Viewer.Find("/UI Root/TabMenu/EX-HN/ChnLabel").activeSelf);
        Assert.False(Viewer.Find("/UI Root/TabMenu/EX-HN/KorLabel").activeSelf);
        Assert.True(TouchControl.oneThis.ChnUl.activeSelf);
        Assert.False(TouchControl.oneThis.KorUl.activeSelf);
        Assert.Equal(Color.clear, TouchControl.oneThis.TitleKorUl.GetComponent<UILabel>().color);
        Transform popup = Viewer.Find("/UI Root/TouchedBtns/Grid").transform;
        // The tap on R/8 offered two close points, and each entry switches its label to the new
        // language.
        Assert.Equal(2, popup.childCount);
        Assert.True(popup.GetChild(1).Find("Chn").gameObject.activeSelf);
        Assert.False(popup.GetChild(1).Find("Kor").gameObject.activeSelf);

        // Switching back shows that the change works both ways: Korean labels return and the
        // Chinese tags hide.
        viewer.Run("click \"/UI Root/TopBar/Kor\"");
        Assert.True(Viewer.Find("/UI Root/TabMenu/EX-HN/KorLabel").activeSelf);
        Assert.False(Viewer.Find("/James/Tag/Chn").activeSelf);
        Assert.Equal(0.5f, Alpha("/James/Tag/Kor/EX-HN1"));
    }

    [Fact]
    public void With_a_point_selected_its_title_takes_the_region_colour_its_tag_stays_bright_and_the_list_is_relabelled()
    {
        Viewer viewer = new Viewer();
        // A 0.7 s wait comes between selecting EX-HN3 and clicking the English button.
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + "3(Clone)\"", "wait 0.7", "click \"/UI Root/TopBar/Eng\"");
        // The English title takes the first TitleColor entry, and the Korean title is cleared.
        Assert.Equal(TouchControl.oneThis.TitleColor[0], TouchControl.oneThis.TitleEngUl.GetComponent<UILabel>().color);
        Assert.Equal(Color.clear, TouchControl.oneThis.TitleKorUl.GetComponent<UILabel>().color);
        Assert.True(TouchControl.oneThis.EngUl.activeSelf);
        Assert.False(TouchControl.oneThis.KorUl.activeSelf);
        // Only the selected point's tag is bright; the other tags in the region stay at 0.5.
        Assert.Equal(1f, Alpha("/James/Tag/Eng/EX-HN3"));
        Assert.Equal(0.5f, Alpha("/James/Tag/Eng/EX-HN5"));
        Assert.Equal("EX-HN3", Viewer.Get<UILabel>(Grid + "3(Clone)/EX-HN3").text);
        Assert.Equal("Head & Neck", Viewer.Get<UILabel>("/UI Root/SubMenu/SubTitle/Label").text);
        Assert.Equal(0f, Viewer.Get<UILabel>(Grid + "8(Clone)/EX-HN8").floatSpacingX);
        // Selecting point 5 moves the bright tag from 3 to 5.
        viewer.Run("click \"" + Grid + "5(Clone)\"");
        Assert.Equal(0.5f, Alpha("/James/Tag/Eng/EX-HN3"));
        Assert.Equal(1f, Alpha("/James/Tag/Eng/EX-HN5"));

        // EX-HN10 has no character part: its heading hides. Labels 140..159 wide are tightened.
        viewer.Run("click \"" + Grid + "10(Clone)\"", "wait 0.7", "click \"/UI Root/TopBar/Chn\"");
        Assert.Equal(Color.clear, TouchControl.oneThis.Ch_02Character1.GetComponent<UILabel>().color);
        Assert.Equal(Color.black, TouchControl.oneThis.Ch_01Location1.GetComponent<UILabel>().color);
        // The tag of EX-HN10 sits under /Mouth, not under /James.
        Assert.Equal(1f, Alpha("/Mouth/Tag/Chn/EX-HN10"));
        Assert.Equal("8. 上迎香", Viewer.Get<UILabel>(Grid + "8(Clone)/EX-HN8").text);
        Assert.Equal(-1.88f, Viewer.Get<UILabel>(Grid + "8(Clone)/EX-HN8").floatSpacingX);
        Assert.Equal(0f, Viewer.Get<UILabel>(Grid + "3(Clone)/EX-HN3").floatSpacingX);
        Assert.Equal("頭頸部", Viewer.Get<UILabel>("/UI Root/SubMenu/SubTitle/Label").text);
    }

    [Fact]
    public void Typing_lists_the_longest_matches_shortest_first_and_a_result_selects_its_point()
    {
        Viewer viewer = new Viewer();
        viewer.Run("type ex-", "wait 1");
        string[] listed = Listed();
        // "ex-" matches 13 names. EX-B1 (5 characters) comes before EX-HN1 (6), and EX-HN10 (7)
        // comes last, which shows shortest first.
        Assert.Equal(13, listed.Length);
        Assert.Equal(new[] { "EX-B1", "EX-B2", "EX-HN1" }, listed.Take(3));
        Assert.Equal("EX-HN10", listed.Last());

        viewer.Run("type EX-HN1", "wait 1");
        Assert.Equal(new[] { "EX-HN1", "EX-HN10" }, Listed());
        // A result label holds the matched name, two spaces, then the point's other names in
        // parentheses.
        Assert.Equal("EX-HN1  (사신총, 四神聰)", Viewer.Get<UILabel>(Results + "/EX-HN1/Label").text);
        viewer.Run("click \"" + Results + "/EX-HN1\"");
        // Clicking a result selects the right-side point, lights its tab and list cell, records
        // "EX-HN$R$1" in the history, and clears both the search text and the result list.
        Assert.Same(Viewer.Find("/James/Extra Meridian/EX-HN/R/1"), TouchControl.oneThis.tCollider);
        Assert.True(Viewer.Find("/UI Root/TabMenu/EX-HN/On").activeSelf);
        Assert.Equal("MenuSub_On", Viewer.Get<UISprite>(Grid + "1(Clone)").spriteName);
        Assert.Equal(new[] { "EX-HN$R$1" }, TapHistory.oneThis.KHList);
        Assert.Equal(string.Empty, SearchText.IFText.text);
        Assert.Empty(Listed());
    }

    [Fact]
    public void A_query_matching_nothing_lists_nothing_and_a_change_waits_out_the_0_8_s()
    {
        Viewer viewer = new Viewer();
        viewer.Run("type zzz", "wait 1");
        Assert.Empty(Listed());

        viewer.Run("type 인");
        // Polls frame by frame, at most 60 times (about 1 s), until the Korean query lists
        // something.
        for (int i = 0; i < 60 && Listed().Length == 0; i++) viewer.Run("wait 0.0167");
        Assert.Equal(new[] { "인당" }, Listed());
        Assert.Equal("인당  (EX-HN3, 印堂)", Viewer.Get<UILabel>(Results + "/인당/Label").text);
        // After a new query, the list is still empty at 0.7 s and is filled only at 0.8 s.
        viewer.Run("type 태", "wait 0.7");
        Assert.Empty(Listed());
        viewer.Run("wait 0.1");
        Assert.Equal(new[] { "태양" }, Listed());
    }
}
