/*
 * Checks the viewer's controls by clicking them and reading scene and static state: model and side
 * switching, skin transparency, rulers, meridian and name-tag toggles, help, the back key, links,
 * the sub-content pop-up and the arrows. Many checks read static fields on TouchControl (oneThis,
 * Jessi, KHDirection) and RulerManager rather than scene objects. Tap projects a point's world
 * position to screen coordinates with the main camera and sends a tap there.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Model, side, skin, ruler, meridian, name-tag, help, back-key, link, sub-content pop-up and arrow controls.</summary>
public class ControlTests
{
    const string Grid = "/UI Root/SubMenu/Scroll View/KHUIGrid/";
    /// <summary>
    /// Each model button is shown while its model is: the James button switches to Jessi, and the
    /// Jessi button switches back.
    /// </summary>
    const string JamesBtn = "click \"/UI Root/RightBack/01_JamesBtn\"", JessiBtn = "click \"/UI Root/RightBack/01_JessiBtn\"";

    /// <summary>
    /// Reads activeSelf only, so a child under a hidden parent still counts as active.
    /// </summary>
    static bool Active(string path) => Viewer.Find(path).activeSelf;

    /// <summary>
    /// Reads sharedMaterials, and index selects the material slot; the two models keep the
    /// see-through skin in different slots.
    /// </summary>
    static string ShaderOf(string path, int index = 0) => Viewer.Get<Renderer>(path).sharedMaterials[index].shader.name;

    [Fact]
    public void Model_buttons_swap_the_models_and_reselect_the_point_on_the_side_chosen_but_keep_James_for_an_OnlyJms_point()
    {
        Viewer viewer = new Viewer();
        viewer.Run(JamesBtn);
        // The James button hides James and itself, and shows Jessi and the Jessi button.
        Assert.True(Active("/Jessi") && Active("/UI Root/RightBack/01_JessiBtn") && TouchControl.Jessi);
        Assert.False(Active("/James") || Active("/UI Root/RightBack/01_JamesBtn"));
        viewer.Run(JessiBtn, "click \"/UI Root/Dir/Left\"");
        Assert.True(Active("/James") && !Active("/Jessi") && !TouchControl.Jessi);
        // The Left button sets KHDirection to L and a red LEFT label.
        Assert.Equal(("LEFT", Color.red, "L"), (Viewer.Get<UILabel>("/UI Root/Dir/Label").text, Viewer.Get<UILabel>("/UI Root/Dir/Label").color, TouchControl.KHDirection));

        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"");
        // Grid entries take the chosen side when the region is listed.
        Assert.Equal("L", Viewer.Get<khClick>(Grid + "5(Clone)").Dir);
        viewer.Run("click \"" + Grid + "5(Clone)\"", "click \"/UI Root/Dir/Left\"", JamesBtn);
        GameObject point = Viewer.Find("/Jessi/Extra Meridian/EX-HN/L/5");
        // Switching model with left point 5 selected reselects the same left point on Jessi.
        Assert.Same(point, TouchControl.oneThis.tCollider);
        // TwinkleR's first marker sits on the left point and TwinkleL's on the right one.
        Assert.Equal(point.transform.position, TouchControl.oneThis.TwinkleR.GetChild(0).position);
        Assert.Equal(Viewer.Find("/Jessi/Extra Meridian/EX-HN/R/5").transform.position, TouchControl.oneThis.TwinkleL.GetChild(0).position);
        viewer.Run("click \"/UI Root/Dir/Right\"");
        // The Right button gives R and a blue RIGHT label.
        Assert.Equal(("RIGHT", Color.blue, "R"), (Viewer.Get<UILabel>("/UI Root/Dir/Label").text, Viewer.Get<UILabel>("/UI Root/Dir/Label").color, TouchControl.KHDirection));

        viewer.Run("click \"/UI Root/TabMenu/EX-UE\"", "click \"" + Grid + "2(Clone)\"", JamesBtn);
        // EX-UE 2 exists only on James, so selecting it from Jessi brings James back, and the
        // model button then keeps James.
        Assert.True(Active("/James") && !Active("/Jessi") && Active("/UI Root/RightBack/01_JamesBtn"));
        Assert.Same(Viewer.Find("/James/Extra Meridian/EX-UE/R/2"), TouchControl.oneThis.tCollider);
        viewer.Run("click \"/UI Root/History/Undo\"", JamesBtn);
        // Once Undo returns to the earlier point, the button switches models again.
        Assert.True(Active("/Jessi") && !Active("/James"));
    }

    [Fact]
    public void Skin_buttons_set_the_shown_models_flags_swap_the_shaders_and_a_new_focus_reapplies_them()
    {
        Viewer viewer = new Viewer();
        // The skin button is pressed before any point is chosen. It sets the right body flag and
        // swaps that skin to Transparent/Diffuse on both models.
        viewer.Run("click \"/UI Root/Skin/AlphaOnR\"", "click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + "5(Clone)\"");
        Assert.True(TouchControl.oneThis.BodyRSkinOff);
        Assert.Equal("Transparent/Diffuse", ShaderOf("/James/Skin/SkinR"));
        Assert.Equal("Transparent/Diffuse", ShaderOf("/Jessi/Skin/SkinR", 1));
        // Each model uses its own alpha for the see-through skin, checked to three decimals.
        Assert.Equal(0.2549f, Viewer.Get<Renderer>("/James/Skin/SkinR").sharedMaterials[1].color.a, 3);
        Assert.Equal(0.1882f, Viewer.Get<Renderer>("/Jessi/Skin/SkinR").sharedMaterials[1].color.a, 3);
        Assert.Equal("Diffuse", ShaderOf("/James/Skin/SkinL"));
        Assert.True(Active("/UI Root/Skin/AlphaOffR") && !Active("/UI Root/Skin/AlphaOnR"));

        viewer.Run("click \"" + Grid + "10(Clone)\"");
        // Point 10 focuses the mouth, whose skin uses separate flags: MouthR stays Diffuse and
        // AlphaOnR shows again.
        Assert.Equal("Diffuse", ShaderOf("/Mouth/MouthR"));
        Assert.True(Active("/UI Root/Skin/AlphaOnR"));
        viewer.Run("click \"/UI Root/Skin/AlphaOnL\"");
        // AlphaOnL here sets only the mouth's left flag.
        Assert.True(TouchControl.oneThis.MouthLSkinOff && !TouchControl.oneThis.BodyLSkinOff);
        Assert.Equal("Transparent/Diffuse", ShaderOf("/Mouth/MouthL"));

        viewer.Run("click \"" + Grid + "5(Clone)\"");
        // Going back to point 5 reapplies the body flags: the right skin is transparent and the
        // left one still opaque.
        Assert.Equal("Transparent/Diffuse", ShaderOf("/James/Skin/SkinR"));
        Assert.Equal("Diffuse", ShaderOf("/James/Skin/SkinL"));
        Assert.True(Active("/UI Root/Skin/AlphaOffR") && Active("/UI Root/Skin/AlphaOnL"));
    }

    [Fact]
    public void Rulers_meridians_and_name_tags_flip_and_the_ruler_setting_holds_for_later_points()
    {
        Viewer viewer = new Viewer();
        viewer.Run("click \"/UI Root/Ruler/RulerOff\"");
        // RulerOff before any point sets RulerSet and leaves its button shown.
        Assert.True(Active("/UI Root/Ruler/RulerOff") && RulerManager.RulerSet);
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + "3(Clone)\"", "click \"/UI Root/Ruler/RulerOff\"");
        // With a point shown, RulerOff hides both of its rulers and the button itself.
        Assert.False(Active("/James/Rulers/Ruler_EX-HN3_V") || Active("/James/Rulers/Ruler_EX-HN3_H") || Active("/UI Root/Ruler/RulerOff"));
        viewer.Run("click \"/UI Root/TabMenu/EX-CA\"", "click \"" + Grid + "1(Clone)\"");
        // The next point's ruler starts hidden, so the setting holds.
        Assert.False(Active("/James/Rulers/Ruler_EX-CA1_V"));
        viewer.Run("click \"/UI Root/Ruler/RulerOn\"");
        Assert.True(Active("/James/Rulers/Ruler_EX-CA1_V") && Active("/UI Root/Ruler/RulerOff") && !Active("/UI Root/Ruler/RulerOn"));

        string[] meridians = { "/James/MainMeridian", "/James/MainLine", "/James/MainTag", "/Jessi/MainMeridian", "/Jessi/MainLine", "/Jessi/MainTag" };
        viewer.Run("click \"/UI Root/Meridian\"");
        // The Meridian button toggles all six objects together.
        Assert.All(meridians, path => Assert.False(Active(path)));
        viewer.Run("click \"/UI Root/Meridian\"");
        Assert.All(meridians, path => Assert.True(Active(path)));

        viewer.Run("click \"/UI Root/NameTag/On\"");
        // NameTag On hides the tags on both models and the mouth, as well as the On button, and
        // Off reverses that.
        Assert.False(Active("/James/Tag") || Active("/Jessi/Tag") || Active("/Mouth/Tag") || Active("/UI Root/NameTag/On"));
        viewer.Run("click \"/UI Root/NameTag/Off\"");
        Assert.True(Active("/James/Tag") && Active("/Jessi/Tag") && Active("/Mouth/Tag") && !Active("/UI Root/NameTag/Off"));
    }

    static string Tap(Viewer viewer, string path)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(Viewer.Find(path).transform.position);
        // Invariant formatting keeps a decimal point in the coordinates whatever the culture.
        return viewer.Run(System.FormattableString.Invariant($"tap {p.x} {p.y}"));
    }

    [Fact]
    public void Help_and_the_back_key_dim_the_search_and_close_the_popup_list_and_the_links_open_their_pages()
    {
        Viewer viewer = new Viewer();
        Image search = Viewer.Get<Image>("/UI Root/TopBar/SearchBtn");
        Transform list = Viewer.Find("/UI Root/TouchedBtns/Grid").transform;
        // The tap fills the touched-button list.
        Tap(viewer, "/James/Extra Meridian/EX-HN/R/8");
        viewer.Run("click \"/UI Root/TopBar/Help\"");
        Assert.True(Active("/UI Root/HelpUI"));
        // Help dims the search button to alpha 30/255, empties the list and hides its arrow.
        Assert.Equal(new Color(1, 1, 1, 30 / 255f), search.color);
        Assert.Equal(0, list.childCount);
        Assert.False(Active("/UI Root/TouchedBtns/TCArrow"));
        viewer.Run("click \"/UI Root/HelpUI/Close\"");
        Assert.False(Active("/UI Root/HelpUI"));
        Assert.Equal(Color.white, search.color);

        // The wait lets gestures through again after the UI clicks.
        viewer.Run("wait 0.3");
        Tap(viewer, "/James/Extra Meridian/EX-HN/R/8");
        viewer.Run("click \"/UI Root/TopBar/Help\"", "key Escape");
        // Escape with Help open shows the quit popup and closes help, the search field and the
        // list.
        Assert.True(Active("/UI Root/Quit/Popup"));
        Assert.False(Active("/UI Root/HelpUI") || Active("/UI Root/TopBar/SearchField") || Active("/UI Root/TouchedBtns/TCArrow"));
        Assert.Equal(0, list.childCount);
        viewer.Run("click \"/UI Root/Quit/Popup/No\"");
        Assert.False(Active("/UI Root/Quit/Popup"));
        // No closes the popup and restores the search field and its white colour.
        Assert.True(Active("/UI Root/TopBar/SearchField"));
        Assert.Equal(Color.white, search.color);

        // Run returns the output of the link buttons, which record their OpenURL calls.
        Assert.Contains("id=com.example.taep", viewer.Run("click \"/UI Root/Links/Store\""));
        Assert.Contains("OpenURL http://www.homepage.example/", viewer.Run("click \"/UI Root/Links/Home\""));
        // Quit is requested only after Escape and then Yes.
        Assert.False(Host.QuitRequested);
        viewer.Run("key Escape", "click \"/UI Root/Quit/Popup/Yes\"");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void Tag_labels_open_the_sub_popup_and_colour_by_kind_and_the_arrows_turn_and_hide()
    {
        Viewer viewer = new Viewer();
        const string Popup = "/UI Root/ContentPanel/ContentPopup/";
        viewer.Run("click \"" + Popup + "TagMT\"");
        Assert.True(Active(Popup + "SubPopup"));
        // Without TagBtnOn, the tag opens the sub popup and its label is black.
        Assert.Equal(Color.black, Viewer.Get<UILabel>(Popup + "TagMT").color);
        foreach (string tag in new[] { "TagMT", "TagEx", "TagOther" })
            viewer.Run("set \"" + Popup + tag + "\" SubContentPopup.TagBtnOn true", "click \"" + Popup + tag + "\"");
        Assert.Equal(new Color(0.8f, 0.1f, 0.1f), Viewer.Get<UILabel>(Popup + "TagMT").color);
        Assert.Equal(new Color(0.1f, 0.3f, 0.8f), Viewer.Get<UILabel>(Popup + "TagEx").color);
        Assert.Equal(new Color(0.1f, 0.6f, 0.2f), Viewer.Get<UILabel>(Popup + "TagOther").color);
        // Clicking the sub popup closes it.
        viewer.Run("click \"" + Popup + "SubPopup\"");
        Assert.False(Active(Popup + "SubPopup"));

        Transform arrow = Viewer.Find("/UI Root/TopBar/Arrow").transform;
        viewer.Run("click \"/UI Root/TopBar/Arrow\"");
        // Each arrow click turns the arrow 180° about z.
        Assert.Equal(180f, arrow.eulerAngles.z, 1);
        viewer.Run("click \"/UI Root/TopBar/Arrow\"");
        Assert.Equal(0f, arrow.eulerAngles.z, 1);

        viewer.Run("wait 0.3");
        Tap(viewer, "/James/Extra Meridian/EX-HN/R/8");
        // Tapping a point shows the list arrow. A tap on another point 1 s later leaves no list
        // and hides the arrow.
        Assert.True(Active("/UI Root/TouchedBtns/TCArrow"));
        viewer.Run("wait 1");
        Tap(viewer, "/James/Extra Meridian/EX-HN/L/5");
        Assert.Equal(0, Viewer.Find("/UI Root/TouchedBtns/Grid").transform.childCount);
        Assert.False(Active("/UI Root/TouchedBtns/TCArrow"));
    }
}
