/*
 * Checks the loading screen, the region list, and the three ways of selecting a point (a list
 * cell, a tap on the body, a pop-up entry), as well as the undo/redo history. Each test starts a
 * fresh Viewer and drives it with commands. The Tap helper turns a point's world position into
 * screen coordinates for a tap command. The results are read from scene paths and from the static
 * TouchControl and TapHistory state. A selection shows up together in several places: tCollider,
 * the list cell sprite "MenuSub_On", the tags and rulers, the camera, and KHList entries shaped
 * region$side$number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Loading, the region list, selecting from the list, by tap and from the pop-up, and the history.</summary>
public class SelectionTests
{
    const string Grid = "/UI Root/SubMenu/Scroll View/KHUIGrid/";
    const string James = "/James/Extra Meridian/";

    [Fact]
    public void Loading_follows_the_orientation_cycles_its_dots_and_then_opens_the_viewer()
    {
        // loaded: false skips the 1.2 s start-up wait, so the loading screen can be seen.
        Viewer viewer = new Viewer(loaded: false);
        Assert.True(Viewer.Find("/UI Root/Portrait").activeSelf);
        viewer.Run("orient LandscapeLeft", "wait 0.1");
        Assert.False(Viewer.Find("/UI Root/Portrait").activeSelf);
        Assert.True(Viewer.Find("/UI Root/LandScape").activeSelf);
        List<string> dots = new List<string>();
        UILabel dot = Viewer.Get<UILabel>("/UI Root/LandScape/Dot");
        // Samples the dot label every 0.1 s. Run's printed output is prefixed to each sample, so
        // an entry is the bare dot text only when nothing was printed.
        for (int i = 0; i < 8; i++) dots.Add(viewer.Run("wait 0.1") + dot.text);
        Assert.Contains(".......", dots);
        // The dots grow to seven and then wrap back to one.
        Assert.Equal(".", dots[dots.IndexOf(".......") + 1]);
        // After 1.4 s in total since the orientation changed, the loading screen is gone and
        // TouchControl exists.
        viewer.Run("wait 0.5");
        Assert.Null(Viewer.Find("/UI Root/LandScape"));
        Assert.NotNull(GameObject.Find("TouchControl"));
    }

    [Fact]
    public void A_region_tab_lists_its_points_styles_the_tabs_and_keeps_the_scroll_within_the_region()
    {
        Viewer viewer = new Viewer();
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"");
        Transform grid = Viewer.Find(Grid).transform;
        // The list cells are named after the point numbers of the region, and only the numbers
        // present (1, 3, 5, 8, 9, 10) get a cell.
        Assert.Equal(new[] { "1(Clone)", "3(Clone)", "5(Clone)", "8(Clone)", "9(Clone)", "10(Clone)" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
        Assert.Equal("3. 인당", Viewer.Get<UILabel>(Grid + "3(Clone)/EX-HN3").text);
        Assert.True(Viewer.Find("/UI Root/TabMenu/EX-HN/On").activeSelf);
        // The active tab's label turns white and every other tab's label stays black.
        Assert.Equal(Color.white, Viewer.Get<UILabel>("/UI Root/TabMenu/EX-HN/KorLabel").color);
        Assert.Equal(Color.black, Viewer.Get<UILabel>("/UI Root/TabMenu/EX-CA/KorLabel").color);
        Assert.Equal("두경부", Viewer.Get<UILabel>("/UI Root/SubMenu/SubTitle/Label").text);
        Assert.Equal("Main_butt_on_01", Viewer.Get<UISprite>("/UI Root/SubMenu/SubTitle").spriteName);

        Transform scroll = Viewer.Find("/UI Root/SubMenu/Scroll View").transform;
        // Selecting cell 9 scrolls the list. Clicking the same tab again keeps that scroll, while
        // another tab resets it to zero.
        viewer.Run("click \"" + Grid + "9(Clone)\"", "wait 1");
        Assert.Equal(new Vector3(104, -365.0625f, 0), scroll.localPosition);
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"");
        Assert.Equal(new Vector3(104, -365.0625f, 0), scroll.localPosition);
        viewer.Run("click \"/UI Root/TabMenu/EX-LE\"");
        Assert.Equal(Vector3.zero, scroll.localPosition);
        Assert.Equal(new[] { "4(Clone)", "5(Clone)" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
    }

    [Fact]
    public void A_list_cell_selects_its_point_fills_the_texts_and_moves_the_camera_and_markers()
    {
        Viewer viewer = new Viewer();
        viewer.Run("type 인당", "click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + "3(Clone)\"");
        GameObject point = Viewer.Find(James + "EX-HN/R/3");
        Assert.Same(point, TouchControl.oneThis.tCollider);
        Assert.Equal("MenuSub_On", Viewer.Get<UISprite>(Grid + "3(Clone)").spriteName);
        Assert.Equal("인당 (印堂, EX-HN3)", TouchControl.oneThis.TitleKorUl.GetComponent<UILabel>().text);
        string location = TouchControl.oneThis.Kr_01Location2.GetComponent<UILabel>().text;
        Assert.Contains("\n", location);
        // Each wrapped line of the location text must measure at most 644 wide (640 - 20 + 24)
        // when set into TempLabel.
        Assert.All(location.Split('\n'), line => { TouchControl.oneThis.TempLabel.text = line; Assert.True(TouchControl.oneThis.TempLabel.width <= 640 - 20 + 24); });
        Assert.True(TouchControl.oneThis.KorUl.activeSelf);
        Assert.False(TouchControl.oneThis.EngUl.activeSelf);
        Assert.False(TouchControl.oneThis.ChnUl.activeSelf);
        Assert.False(TouchControl.oneThis.Banner.activeSelf);
        Assert.Equal(string.Empty, SearchText.IFText.text);
        Assert.True(Viewer.Find("/James/Rulers/Ruler_EX-HN3_V").activeSelf);
        // The first twinkle marker is placed on the selected point.
        Assert.Equal(point.transform.position, TouchControl.oneThis.TwinkleR.GetChild(0).position);
        Assert.Equal(new[] { "EX-HN$R$3" }, TapHistory.oneThis.KHList);
        viewer.Run("wait 0.7");
        // After 0.7 s the camera has zoomed to a field of view of 10 (to one decimal place) and
        // sits 300 units back in z from the point.
        Assert.Equal(10f, Camera.main.fieldOfView, 1);
        Assert.True((point.transform.position + new Vector3(0, 0, 300) - Camera.main.transform.position).magnitude < 0.01f);

        // The James button followed by a cell in another region shows that selection works on the
        // James model and that Jessi stays hidden.
        viewer.Run("click \"/UI Root/RightBack/01_JamesBtn\"", "click \"/UI Root/TabMenu/EX-UE\"", "click \"" + Grid + "2(Clone)\"");
        Assert.True(Viewer.Find("/James").activeSelf);
        Assert.False(Viewer.Find("/Jessi").activeSelf);
        Assert.Same(Viewer.Find(James + "EX-UE/R/2"), TouchControl.oneThis.tCollider);
    }

    /// <summary>
    /// Returns what the tap command printed.
    /// </summary>
    static string Tap(Viewer viewer, string path)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(Viewer.Find(path).transform.position);
        return viewer.Run(FormattableString.Invariant($"tap {p.x} {p.y}"));
    }

    [Fact]
    public void A_tap_selects_one_point_offers_close_points_in_a_list_and_closes_it_on_the_body_or_nothing()
    {
        Viewer viewer = new Viewer();
        Tap(viewer, James + "EX-HN/L/5");
        Assert.Same(Viewer.Find(James + "EX-HN/L/5"), TouchControl.oneThis.tCollider);
        // A tap sets the side from the point that was hit, here the left one.
        Assert.Equal("L", TouchControl.KHDirection);
        Assert.Equal("MenuSub_On", Viewer.Get<UISprite>(Grid + "5(Clone)").spriteName);
        Assert.Equal(new[] { "EX-HN$L$5" }, TapHistory.oneThis.KHList);

        viewer.Run("wait 1");
        // R/8 has close neighbours, so the tap opens a two-entry pop-up with an arrow and leaves
        // the earlier selection in place.
        Tap(viewer, James + "EX-HN/R/8");
        Transform list = Viewer.Find("/UI Root/TouchedBtns/Grid").transform;
        Assert.Equal(2, list.childCount);
        Assert.True(TouchControl.oneThis.TCArrow.activeSelf);
        Assert.Equal("상영향", list.GetChild(0).Find("Kor").GetComponent<UILabel>().text);
        // The list starts in Korean, so the English label of each entry is hidden.
        Assert.False(list.GetChild(1).Find("Eng").gameObject.activeSelf);
        Assert.Same(Viewer.Find(James + "EX-HN/L/5"), TouchControl.oneThis.tCollider);

        viewer.Run("wait 1");
        // A tap on the body closes the list, and so does a tap at (5, 5) that hits nothing.
        Tap(viewer, "/James/Body/Torso");
        Assert.Equal(0, list.childCount);
        Assert.False(TouchControl.oneThis.TCArrow.activeSelf);
        Tap(viewer, James + "EX-HN/R/8");
        viewer.Run("wait 1", "tap 5 5");
        Assert.Equal(0, list.childCount);

        viewer.Run("click \"/UI Root/TabMenu/EX-CA\"");
        Tap(viewer, James + "EX-CA/R/1");
        // After switching to the EX-CA tab, the tap on EX-CA/R/1 leaves L/5 selected.
        Assert.Same(Viewer.Find(James + "EX-HN/L/5"), TouchControl.oneThis.tCollider);

        // The region that another tab listed is re-listed before the tapped point's cell is used.
        viewer.Run("wait 1");
        Tap(viewer, James + "EX-HN/R/1");
        Assert.Same(Viewer.Find(James + "EX-HN/R/1"), TouchControl.oneThis.tCollider);
        Assert.Equal("MenuSub_On", Viewer.Get<UISprite>(Grid + "1(Clone)").spriteName);
    }

    [Fact]
    public void A_popup_entry_selects_its_point_and_empties_the_list()
    {
        Viewer viewer = new Viewer();
        Tap(viewer, James + "EX-HN/R/8");
        // The second pop-up entry (index 1) is R/9, the neighbour of R/8.
        viewer.Run("click \"/UI Root/TouchedBtns/Grid/TCBtn(Clone)[1]\"");
        Assert.Same(Viewer.Find(James + "EX-HN/R/9"), TouchControl.oneThis.tCollider);
        Assert.Equal(0, Viewer.Find("/UI Root/TouchedBtns/Grid").transform.childCount);
        Assert.False(TouchControl.oneThis.TCArrow.activeSelf);
        Assert.Equal("MenuSub_On", Viewer.Get<UISprite>(Grid + "9(Clone)").spriteName);
        Assert.Equal(new[] { "EX-HN$R$9" }, TapHistory.oneThis.KHList);
    }

    [Fact]
    public void History_steps_back_and_forward_within_its_ends_and_a_new_choice_drops_the_steps_ahead()
    {
        Viewer viewer = new Viewer();
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + "1(Clone)\"", "click \"" + Grid + "3(Clone)\"", "click \"" + Grid + "5(Clone)\"");
        // Three undos from the third step stop at the first entry rather than going past it.
        viewer.Run("click \"/UI Root/History/Undo\"", "click \"/UI Root/History/Undo\"", "click \"/UI Root/History/Undo\"");
        Assert.Same(Viewer.Find(James + "EX-HN/R/1"), TouchControl.oneThis.tCollider);
        viewer.Run("click \"/UI Root/History/Redo\"");
        Assert.Same(Viewer.Find(James + "EX-HN/R/3"), TouchControl.oneThis.tCollider);
        // Two redos from the middle stop at the last entry.
        viewer.Run("click \"/UI Root/History/Redo\"", "click \"/UI Root/History/Redo\"");
        Assert.Same(Viewer.Find(James + "EX-HN/R/5"), TouchControl.oneThis.tCollider);
        // Choosing 8 after two undos drops 3 and 5 from the history, so a redo has nothing ahead
        // and stays at 8.
        viewer.Run("click \"/UI Root/History/Undo\"", "click \"/UI Root/History/Undo\"", "click \"" + Grid + "8(Clone)\"");
        Assert.Equal(new[] { "EX-HN$R$1", "EX-HN$R$8" }, TapHistory.oneThis.KHList);
        viewer.Run("click \"/UI Root/History/Redo\"");
        Assert.Same(Viewer.Find(James + "EX-HN/R/8"), TouchControl.oneThis.tCollider);
    }
}
