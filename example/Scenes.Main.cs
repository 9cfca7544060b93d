/*
 * Builds the viewer scene in one pass. It makes eight point materials from DefaultColors and the
 * camera rig, then builds both models, the mouth, the twinkle markers and the waypoint flows
 * through the World half of this class. After that it builds the NGUI tree under the root returned
 * by UIRootWithCamera. Each object it creates is handed either to the single TouchControl or to
 * the component of the widget that uses it. The order matters: the models and the mouth must exist
 * before the UI, because tabs, combination rows, language buttons and skin buttons take their
 * points, tags and skin renderers. Paths such as "EX-HN/R/3" depend on the names BuildModel gives.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 1, the viewer: camera rig, models and the NGUI interface (UI Root), with every button wired to
/// the methods it calls. Paths and methods are listed in README.md.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// This order is shared by the description panels, the TCBtn labels, the language buttons and
    /// TagGroups. Index 0 (Kor) is the language shown at start: only panels[0] and the first
    /// Lang_On sprite begin active.
    /// </summary>
    static readonly string[] Languages = { "Kor", "Eng", "Chn" };

    /// <summary>
    /// lite reaches nothing here except TouchControl.Lite.
    /// </summary>
    public static void MainScene(bool lite)
    {
        // Material i is named by the i-th entry of the eight-name array. DefaultColors also has
        // eight colours, so a ninth colour would index past that array and throw. Entries 0 to 4
        // are the region colours that BuildModel picks by position in Regions.
        Material[] colors = DefaultColors.Select((c, i) => Mat(new[] { "aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh" }[i], c)).ToArray();

        // Camera rig: the main camera is created first, so it is Camera.allCameras[0].
        GameObject target = Go("CameraTarget", null, 0, 140, 0);
        GameObject orbit = Go("OrbitObj");
        GameObject cameraOrbit = Go("CameraOrbit");
        Camera camera = Go("Main Camera", cameraOrbit, tag: "MainCamera").AddComponent<Camera>();
        // A narrow 20-degree field of view, with a far plane of 2000 so the whole model stays
        // inside the frustum.
        camera.fieldOfView = 20;
        camera.farClipPlane = 2000;
        GameObject model = Go("Model");
        GameObject touch = Go("TouchControl");

        // The same name arrays serve twice. They name the skin materials in BuildModel and,
        // extended with the mouth material, give AlphaControl.TextureName. This keeps the two in
        // step. The right-side list is 2 James names, 3 Jessi names and Mouth_Skin_R, so 6 entries
        // in all.
        string[] jamesR = { "Jms_Skin_R", "James_body_all_151023-Jms_Eye_R" }, jamesL = { "Jms_Skin_L", "James_body_all_151023-Jms_Eye_L" };
        string[] jessiR = { "Jss_Skin_R", "Jss_Chest_RMat", "Jss_Eye_RMat" }, jessiL = { "Jss_Skin_L", "Jss_Chest_LMat", "Jss_Eye_LMat" };
        Model james = BuildModel("James", 1f, colors, jamesR, jamesL);
        Model jessi = BuildModel("Jessi", 0.96f, colors, jessiR, jessiL);
        jessi.Root.SetActive(false);
        // The mouth takes colors[0], the EX-HN colour, because its only points are EX-HN points.
        // Its tags are appended to james.Tags, so they reach AllTags through James.
        GameObject mouth = BuildMouth(colors[0], james);

        Material twinkle = Mat("Twinkle", Color.white, "Twinkle");
        GameObject twinkles = Go("Twinkle");
        // Five markers for each body side and four for combinations, all sharing one twinkle
        // material.
        Transform twinkleR = Twinkles(twinkles, "R", 5, twinkle), twinkleL = Twinkles(twinkles, "L", 5, twinkle);
        Transform combiTwinkle = Twinkles(null, "CombiTwinkle", 4, twinkle);
        GameObject paths = Go("WaypointPaths");
        // The waypoint flows use the same 1 and 0.96 height factors as the models, so each flow
        // follows its own body.
        Waypoints("Waypoints1", paths, 1f);
        Waypoints("Waypoints2", paths, 0.96f);

        GameObject root = UIRootWithCamera();
        // Expects the UI root to have a child named "Camera". If it does not, Find returns null
        // and GetComponent throws a NullReferenceException.
        Camera uiCamera = root.transform.Find("Camera").GetComponent<Camera>();
        TouchControl control = touch.AddComponent<TouchControl>();
        control.Lite = lite;
        // "Body" is the name of the collider parent that BuildModel creates under each model root.
        control.CurrnetBodyName = "Body";
        control.model = model.transform;
        control.CameraTarget = target.transform;
        control.OrbitObj = orbit.transform;
        control.CameraOrbit = cameraOrbit.transform;
        control.TwinkleR = twinkleR;
        control.TwinkleL = twinkleL;
        control.JamesObj = james.Root;
        control.JessiObj = jessi.Root;
        control.Mouth = mouth;
        control.KHColor = colors;
        control.DefaultColor = DefaultColors;
        // Off colours halve each channel, so (1, 0.3, 0.3) becomes (0.5, 0.15, 0.15). Twinkle
        // colours add 0.3 to each channel, capped at 1, so (1, 0.6, 0.2) becomes (1, 0.9, 0.5).
        // Alpha stays 1.
        control.OffColor = DefaultColors.Select(c => new Color(c.r * 0.5f, c.g * 0.5f, c.b * 0.5f)).ToArray();
        control.TwinkleColor = DefaultColors.Select(c => new Color(Mathf.Min(1, c.r + 0.3f), Mathf.Min(1, c.g + 0.3f), Mathf.Min(1, c.b + 0.3f))).ToArray();
        // Only the first five colours are used, one per region. The tab loop indexes TitleColor by
        // region.
        control.TitleColor = DefaultColors.Take(5).Select(c => new Color(c.r * 0.8f, c.g * 0.8f, c.b * 0.8f)).ToArray();
        // James's tags come first, including the mouth tags added by BuildMouth, then Jessi's.
        // Rulers follow the same model order.
        control.AllTags = james.Tags.Concat(jessi.Tags).ToArray();
        control.Rullers = james.Rulers.Concat(jessi.Rulers).ToArray();

        // Top bar: search, language buttons, help and the side-bar arrow.
        UISprite topBar = Sprite("TopBar", root, "TopBar");
        // Anchored to all four sides of the root, and its width is set to the full UI width.
        topBar.SetAnchor(root, 0, 0, 0, 0);
        topBar.width = UIWidth();
        topBar.gameObject.AddComponent<TopBarSet>().UIrootObj = root.GetComponent<UIRoot>();
        control.TopBar = topBar;
        GameObject searchButton = Go("SearchBtn", topBar.gameObject);
        Image searchImage = searchButton.AddComponent<Image>();
        GameObject searchField = Go("SearchField", topBar.gameObject);
        searchField.AddComponent<InputField>();
        searchField.AddComponent<UIInput>();
        SearchText search = searchField.AddComponent<SearchText>();
        // Every edit calls ReceiveInputingText. The new text passed by the event is dropped, so
        // SearchText has to read the field itself.
        searchField.GetComponent<InputField>().onValueChanged += text => search.ReceiveInputingText();
        // The result rows go into a grid inside a 300×400 panel under the top bar. search.item,
        // set further down, is the row template.
        search.root = Grid("SearchGrid", Panel<UIPanel>("SearchResults", topBar.gameObject, 300, 400).gameObject, 40).gameObject;
        GameObject help = Button("Help", topBar.gameObject, "HelpUIOn");
        GameObject helpUI = Sprite("HelpUI", root, "Help", false).gameObject;
        // The Close sprite on the help page calls HelpUIOff on the Help button, where HelpControl
        // lives.
        Wire(Sprite("Close", helpUI, "Close").gameObject, help, "HelpUIOff");
        HelpControl helpControl = help.AddComponent<HelpControl>();
        helpControl.HelpUIs = new[] { helpUI };
        helpControl.SearchBtn = searchImage;
        Button("Arrow", topBar.gameObject, "ToggleSideBar").AddComponent<ArrowBtn>();

        // Region tabs, the sub menu with the point list, and the list templates.
        GameObject tabMenu = Go("TabMenu", root);
        // Starts hidden. The tab buttons receive it as KRSubTitleMenu, and the combination tab
        // receives it as KRTitleSubMenu.
        GameObject subMenu = Go("SubMenu", root, active: false);
        UISprite subTitle = Sprite("SubTitle", subMenu, "Main_butt_on_01");
        UILabel subTitleLabel = Label("Label", subTitle.gameObject, string.Empty);
        UILabel subTitleLabel2 = Label("Label2", subTitle.gameObject, string.Empty);
        GameObject grid = Grid("KHUIGrid", Panel<UIPanel>("Scroll View", subMenu, 208, 600).gameObject, 41).gameObject;
        // Templates stays inactive. Cell, TCBtn and SearchItem are prototypes, handed to the tabs,
        // to TouchControl and to SearchText respectively.
        GameObject templates = Go("Templates", root, active: false);
        GameObject cell = Sprite("Cell", templates, "MenuSub_Off").gameObject;
        // The cell calls three methods on itself and carries khClick. Its label uses size 32,
        // unlike the default.
        Wire(cell, cell, "Click", "KHHistory", "TagCon").AddComponent<khClick>();
        Label("Label", cell, string.Empty, 32);
        Sprite("Divider", cell, "Divider");
        GameObject tcButton = Wire(Sprite("TCBtn", templates, "TCBtn").gameObject, null, "Click");
        tcButton.AddComponent<TouchedClick>();
        // One label per language, named Kor, Eng and Chn, on the button listed for overlapping
        // touched points.
        foreach (string language in Languages) Label(language, tcButton, string.Empty);
        GameObject searchItem = Wire(Sprite("SearchItem", templates, "SearchItem").gameObject, null, "MatchKHpoint");
        searchItem.AddComponent<SearchBtn>();
        Label("Label", searchItem, string.Empty);
        search.item = searchItem;
        control.KHUIGrid = grid;
        control.TabMenu = tabMenu;
        control.TCBtn = tcButton;

        // These three arrays are indexed by region position, so each must keep five entries in
        // Regions order.
        string[] korean = { "두경부", "흉복부", "배부", "상지부", "하지부" };
        string[] chinese = { "頭頸部", "胸腹部", "背部", "上肢部", "下肢部" };
        string[] english = { "Head & Neck", "Chest & Abdomen", "Back", "Upper Ext.", "Lower Ext." };
        for (int i = 0; i < Regions.Length; i++)
        {
            // Tab sprites are Tab_01 to Tab_05, numbered from 1.
            GameObject tab = Sprite(Regions[i], tabMenu, "Tab_0" + (i + 1)).gameObject;
            Sprite("ColorLine", tab, "ColorLine").color = control.TitleColor[i];
            btnControl button = tab.AddComponent<btnControl>();
            button.OnBtn = Sprite("On", tab, "Tab_On", false).gameObject;
            button.KorLabel = Label("KorLabel", tab, korean[i]);
            button.EngLabel = Label("EngLabel", tab, english[i], 24, false);
            button.ChnLabel = Label("ChnLabel", tab, chinese[i], 24, false);
            // root is the points root of James and root2 that of Jessi. ExmRight, however, is
            // always James's right side of the region, for example "EX-HN/R".
            button.root = james.Points;
            button.root2 = jessi.Points;
            button.ExmRight = james.Points.transform.Find(Regions[i] + "/R");
            button.ScrbarRoot = grid;
            button.cell = cell;
            button.KRName = Regions[i];
            // KRBtnNo is the one-based text "1" to "5".
            button.KRBtnNo = (i + 1).ToString();
            button.SubTitleSpr = subTitle;
            button.SubTitleLabel = subTitleLabel;
            button.SubTitleLabel2 = subTitleLabel2;
            button.KRSubTitleMenu = subMenu;
            button.SubTitleKor = korean[i];
            button.SubTitleEng = english[i];
            button.SubTitleChn = chinese[i];
            // Each tab starts on the right side.
            button.Dir = "R";
        }

        // Combinations: a tab that opens the combination menu; rows named as their data files.
        GameObject combiTab = Sprite("Combi", Go("CombiTab", root), "Tab_Combi").gameObject;
        Sprite("ColorLine", combiTab, "ColorLine");
        Sprite("On", combiTab, "Tab_On", false);
        Label("KorLabel", combiTab, "배혈");
        Label("EngLabel", combiTab, "Combination", 24, false);
        Label("ChnLabel", combiTab, "配穴", 24, false);
        GameObject combiMenu = Go("CombiMenu", root, active: false);
        CombiSubTap combiTap = Wire(combiTab, null, "CombiTapSet").AddComponent<CombiSubTap>();
        combiTap.CombiMenu = combiMenu;
        combiTap.KRTitleSubMenu = subMenu;
        GameObject combiTitle = Go("Title", combiMenu);
        Label("Label", combiTitle, string.Empty);
        Label("Label2", combiTitle, string.Empty);
        combiTitle.AddComponent<CombiSubTitleSet>().TapRoot = combiTab.transform;
        GameObject combiGrid = Grid("CombiGrid", Panel<UIPanel>("Scroll View", combiMenu, 300, 200).gameObject, 40).gameObject;
        // A row holds the English name (also the row's object name), the Korean name, the Chinese
        // name, then two point paths of the form region/side/number. "EX-HN/R/3" is Yintang,
        // because PointObject names each point by its number.
        string[][] combis = { new[] { "Headache", "두통", "頭痛", "EX-HN/R/3", "EX-HN/R/5" }, new[] { "Insomnia", "불면", "失眠", "EX-HN/R/1", "EX-HN/R/3" } };
        foreach (string[] combi in combis)
        {
            GameObject row = Wire(Sprite(combi[0], combiGrid, "MenuSub_Off").gameObject, null, "ActiveCB");
            Label("Kor", row, combi[1]);
            Label("Eng", row, combi[0], 24, false);
            Label("Chn", row, combi[2], 24, false);
            CombiSubBtn button = row.AddComponent<CombiSubBtn>();
            // Combinations resolve only on James's points. A path that does not exist makes Find
            // return null, and .gameObject then throws.
            button.CombiObjs = new[] { james.Points.transform.Find(combi[3]).gameObject, james.Points.transform.Find(combi[4]).gameObject };
            button.TwinkleRoot = combiTwinkle;
            // Shader.Find returns null for a shader that is not included in the build.
            button.Twinkle = Shader.Find("Twinkle");
            button.Normal = Shader.Find("Diffuse");
        }
        // Wrapping text panels are tagged KorUl and EngUl. There is no Chinese one here.
        WrappingLabel("Label", Panel<UIPanel>("KorText", combiMenu, 600, 300).gameObject, root, 60).tag = "KorUl";
        WrappingLabel("Label", Panel<UIPanel>("EngText", combiMenu, 600, 300).gameObject, root, 60).tag = "EngUl";

        // The content panel: titles and the three description panels, and the sub-content pop-up.
        GameObject content = Go("ContentPanel", root);
        UISprite titleBar = Sprite("TitleBar", content, "TitleBar");
        // Inset 60 units from the left and right, which is why the width below is UIWidth() - 120.
        titleBar.SetAnchor(root, 60, 0, -60, 0);
        titleBar.width = UIWidth() - 120;
        control.TitleKorUl = Label("TitleKor", titleBar.gameObject, string.Empty).gameObject;
        control.TitleEngUl = Label("TitleEng", titleBar.gameObject, string.Empty).gameObject;
        control.TitleChnUl = Label("TitleChn", titleBar.gameObject, string.Empty).gameObject;
        control.TitleKorUl.tag = "TitleKorUl";
        control.TitleEngUl.tag = "TitleEngUl";
        control.TitleChnUl.tag = "TitleChnUl";
        control.TitleEngUl.AddComponent<ShortTitle>();
        // The array is indexed as headings[language][section], with languages in Languages order.
        string[][] headings = { new[] { "위치", "성질", "주치" }, new[] { "Location", "Character", "Indications" }, new[] { "位置", "性質", "主治" } };
        GameObject[] panels = new GameObject[3];
        GameObject[,] texts = new GameObject[3, 6];
        for (int l = 0; l < 3; l++)
        {
            // Only the Korean panel starts active.
            panels[l] = Go(Languages[l] + "Ul", Panel<UIPanel>(Languages[l] + "Scroll", content, 680, 500).gameObject, active: l == 0);
            GameObject text = Go("Text", panels[l]);
            string[] sections = { "01Location", "02Character", "03Indications" };
            AlignText align = panels[l].AddComponent<AlignText>();
            for (int s = 0; s < 3; s++)
            {
                GameObject section = Go(sections[s], text);
                texts[l, s] = Label("1", section, headings[l][s]).gameObject;
                texts[l, s + 3] = WrappingLabel("2", section, root, 40).gameObject;
            }
            // Each moving section is paired with the body label just above it: Character with the
            // Location body texts[l, 3], and Indications with the Character body texts[l, 4].
            align.text1 = text.transform.Find("02Character").gameObject;
            align.text2 = text.transform.Find("03Indications").gameObject;
            align.label1 = texts[l, 3].GetComponent<UILabel>();
            align.label2 = texts[l, 4].GetComponent<UILabel>();
        }
        control.KorUl = panels[0];
        control.EngUl = panels[1];
        control.ChnUl = panels[2];
        control.Kr_01Location1 = texts[0, 0]; control.Kr_02Character1 = texts[0, 1]; control.Kr_03Indications1 = texts[0, 2];
        control.Kr_01Location2 = texts[0, 3]; control.Kr_02Character2 = texts[0, 4]; control.Kr_03Indications2 = texts[0, 5];
        control.En_01Location1 = texts[1, 0]; control.En_02Character1 = texts[1, 1]; control.En_03Indications1 = texts[1, 2];
        control.En_01Location2 = texts[1, 3]; control.En_02Character2 = texts[1, 4]; control.En_03Indications2 = texts[1, 5];
        control.Ch_01Location1 = texts[2, 0]; control.Ch_02Character1 = texts[2, 1]; control.Ch_03Indications1 = texts[2, 2];
        control.Ch_01Location2 = texts[2, 3]; control.Ch_02Character2 = texts[2, 4]; control.Ch_03Indications2 = texts[2, 5];
        control.TempLabel = Label("TempLabel", content, string.Empty);
        // Color.clear has alpha 0, so this label is never visible.
        control.TempLabel.color = Color.clear;
        GameObject popup = Go("ContentPopup", content);
        GameObject subPopup = Sprite("SubPopup", popup, "SubPopup", false).gameObject;
        string[][] popupTags = { new[] { "TagMT", "MT Main meridian" }, new[] { "TagEx", "Ex Extra point" }, new[] { "TagOther", "Other" } };
        foreach (string[] popupTag in popupTags)
        {
            // The MT, Ex and Other labels each get the same three font colours. Each label calls
            // Popup and ColorSet.
            SubContentPopup tagLabel = Wire(Label(popupTag[0], popup, popupTag[1]).gameObject, null, "Popup", "ColorSet").AddComponent<SubContentPopup>();
            tagLabel.font1 = new Color(0.8f, 0.1f, 0.1f);
            tagLabel.font2 = new Color(0.1f, 0.3f, 0.8f);
            tagLabel.font3 = new Color(0.1f, 0.6f, 0.2f);
        }
        // The sub pop-up closes through PopopOff on the TagMT label only.
        Wire(subPopup, popup.transform.Find("TagMT").gameObject, "PopopOff");
        control.Banner = Sprite("Banner", root, "Banner").gameObject;
        control.CopyRight = Label("CopyRight", root, "(c) Extra points viewer").gameObject;

        // The pop-up list of overlapping points at the finger.
        GameObject touched = Go("TouchedBtns", root);
        Transform touchedGrid = Grid("Grid", touched, 40).transform;
        GameObject arrow = Sprite("TCArrow", touched, "TCArrow", false).gameObject;
        arrow.AddComponent<TCArrowCon>().Grid = touchedGrid;
        control.TouchedBtns = touched;
        control.TCArrow = arrow;

        // Language buttons.
        GameObject[] languageButtons = Languages.Select(l => Button(l, topBar.gameObject, l + "Set")).ToArray();
        for (int l = 0; l < 3; l++)
        {
            Sprite("On", languageButtons[l], "Lang_On", l == 0);
            LanguageSet set = languageButtons[l].AddComponent<LanguageSet>();
            set.ThisBtn = languageButtons[l];
            // (l + 1) % 3 and (l + 2) % 3 pick the other two languages. For l = 2 (Chn) that gives
            // Kor and Eng.
            set.OtherBtn1 = languageButtons[(l + 1) % 3];
            set.OtherBtn2 = languageButtons[(l + 2) % 3];
            set.ThisJmsTags = TagGroups(Languages[l], james, jessi, mouth);
            set.OtherJmsTags1 = TagGroups(Languages[(l + 1) % 3], james, jessi, mouth);
            set.OtherJmsTags2 = TagGroups(Languages[(l + 2) % 3], james, jessi, mouth);
            set.KorUl = panels[0];
            set.EngUl = panels[1];
            set.ChnUl = panels[2];
            set.TapRoot = tabMenu.transform;
            set.SubBtnRoot = grid.transform;
            // Both sub-button roots receive the same grid.
            set.SubBtnRoot2 = grid.transform;
            set.TouchedGrid = touchedGrid;
            set.OnColor = Color.black;
            set.OffColor = Color.clear;
            set.SubTitleLabel = subTitleLabel;
            set.SubTitleLabel2 = subTitleLabel2;
        }

        // Model, side, skin, ruler, meridian and name-tag controls.
        GameObject rightBack = Go("RightBack", root, tag: "RightBack");
        // Each button calls the model it switches to. The Jessi button starts hidden because James
        // is shown first.
        GameObject jamesButton = Button("01_JamesBtn", rightBack, "Jessi");
        GameObject jessiButton = Button("01_JessiBtn", rightBack, "James", false);
        // The two buttons get identical SexChanger settings, each referring to both models and
        // both buttons.
        foreach (GameObject button in new[] { jamesButton, jessiButton })
        {
            SexChanger changer = button.AddComponent<SexChanger>();
            changer.JamesModel = james.Root;
            changer.JessiModel = jessi.Root;
            changer.JamesBtn = jamesButton;
            changer.JessiBtn = jessiButton;
            changer.TwinkleR = twinkleR;
            changer.TwinkleL = twinkleL;
            changer.TabMenu = tabMenu;
            changer.KHUIGrid = grid;
        }
        GameObject dir = Go("Dir", root);
        dir.AddComponent<DirSet>().DirLabel = Label("Label", dir, string.Empty);
        Wire(Sprite("Left", dir, "Left").gameObject, dir, "LeftDir");
        Wire(Sprite("Right", dir, "Right").gameObject, dir, "RightDir");

        GameObject skin = Go("Skin", root);
        // Two skin buttons per side. Skin hides names that start with "AlphaOff", so only the two
        // On buttons show at start.
        control.AlphaOnR = Skin(skin, "AlphaOnR", true, "RightSkinOff", "SkinOn");
        control.AlphaOffR = Skin(skin, "AlphaOffR", false, "RightSkinOn", "SkinOff");
        control.AlphaOnL = Skin(skin, "AlphaOnL", true, "LeftSkinOff", "SkinOn");
        control.AlphaOffL = Skin(skin, "AlphaOffL", false, "LeftSkinOn", "SkinOff");
        foreach (GameObject button in new[] { control.AlphaOnR, control.AlphaOffR, control.AlphaOnL, control.AlphaOffL })
        {
            AlphaControl alpha = button.GetComponent<AlphaControl>();
            // The side comes from the last letter of the name, which for the four buttons above is
            // R or L.
            bool right = button.name.EndsWith("R");
            alpha.Dir = right ? "R" : "L";
            alpha.SkinOnBtn = right ? control.AlphaOnR : control.AlphaOnL;
            alpha.SkinOffBtn = right ? control.AlphaOffR : control.AlphaOffL;
            // One side's skin toggles affect both models and the matching mouth half.
            alpha.BodyParts = right
                ? new[] { james.SkinR.gameObject, jessi.SkinR.gameObject, mouth.transform.Find("MouthR").gameObject }
                : new[] { james.SkinL.gameObject, jessi.SkinL.gameObject, mouth.transform.Find("MouthL").gameObject };
            alpha.TextureName = right ? jamesR.Concat(jessiR).Concat(new[] { "Mouth_Skin_R" }).ToArray() : jamesL.Concat(jessiL).Concat(new[] { "Mouth_Skin_L" }).ToArray();
        }

        GameObject ruler = Go("Ruler", root);
        GameObject rulerOff = Button("RulerOff", ruler, "RulerOff");
        GameObject rulerOn = Button("RulerOn", ruler, "RulerOn", false);
        // Each ruler button holds the other. RulerOn starts hidden.
        rulerOff.AddComponent<RulerManager>().OtherBtn = rulerOn;
        rulerOn.AddComponent<RulerManager>().OtherBtn = rulerOff;

        MainMeridianOnOff meridian = Button("Meridian", root, "MeridianControl").AddComponent<MainMeridianOnOff>();
        meridian.MainMeridian = james.Meridian;
        meridian.MainMeridian2 = jessi.Meridian;
        meridian.MainLine = james.Line;
        meridian.MainLine2 = jessi.Line;
        meridian.MainTag = james.MainTag;
        meridian.MainTag2 = jessi.MainTag;

        GameObject nameTag = Go("NameTag", root);
        NameTagActive tags = nameTag.AddComponent<NameTagActive>();
        tags.JamesTag = james.Tag;
        tags.JessiTag = jessi.Tag;
        tags.MouthTag = mouth.transform.Find("Tag").gameObject;
        // The On sprite shows at start and calls NameTagOff. The hidden Off sprite calls
        // NameTagOn.
        tags.OnBtn = Wire(Sprite("On", nameTag, "NameTag_On").gameObject, nameTag, "NameTagOff");
        tags.OffBtn = Wire(Sprite("Off", nameTag, "NameTag_Off", false).gameObject, nameTag, "NameTagOn");

        // Back key pop-up, links, history, pen, meridian flow and the point-view tool.
        GameObject quit = Go("Quit", root);
        QuitPopup quitPopup = quit.AddComponent<QuitPopup>();
        quitPopup.QuitPopupObj = Sprite("Popup", quit, "QuitPopup", false).gameObject;
        quitPopup.SearchBtn = searchImage;
        quitPopup.InputTextField = searchField;
        Wire(Sprite("Yes", quitPopup.QuitPopupObj, "Yes").gameObject, quit, "QuitAppOn");
        Wire(Sprite("No", quitPopup.QuitPopupObj, "No").gameObject, quit, "QuitPopipOff");

        GameObject links = Go("Links", root);
        Button("Store", links, "GoStore").AddComponent<FullLink>();
        Button("Home", links, "GoHome").AddComponent<HomePageLink>();

        GameObject history = Go("History", root);
        history.AddComponent<TapHistory>();
        Wire(Sprite("Undo", history, "Undo").gameObject, history, "UndoKHpoint");
        Wire(Sprite("Redo", history, "Redo").gameObject, history, "RedoKHpoint");

        GameObject pen = Go("Pen", root);
        PenToolActive penTool = pen.AddComponent<PenToolActive>();
        // The visible PenOff button calls PenOn and AllowDraw. The hidden PenOn button calls
        // PenOff and LimitDraw.
        penTool.PenOffBtn = Wire(Sprite("PenOff", pen, "Pen_Off").gameObject, pen, "PenOn", "AllowDraw");
        penTool.PenOnBtn = Wire(Sprite("PenOn", pen, "Pen_On", false).gameObject, pen, "PenOff", "LimitDraw");
        penTool.SetRed = Color.red;
        penTool.SetBlue = Color.blue;
        penTool.SetBlack = Color.black;
        DrawLine draw = pen.AddComponent<DrawLine>();
        draw.lineMaterial = Mat("Line", Color.white);
        draw.PenBtn = penTool.PenOffBtn;
        draw.BlackColor = new Color(0.1f, 0.1f, 0.1f);
        // The buttons sit at x = -320, -250 and -180, 70 apart, for Red, Blue and Black.
        UISprite[] colorButtons = new[] { "Red", "Blue", "Black" }.Select((c, i) => PenColor(pen, c, -320 + i * 70)).ToArray();
        draw.Red = colorButtons[0];
        draw.Blue = colorButtons[1];
        draw.Black = colorButtons[2];
        penTool.RedColor = colorButtons[0].gameObject;
        penTool.BlueColor = colorButtons[1].gameObject;
        penTool.BlackColor = colorButtons[2].gameObject;

        ReStartWP restart = Button("Restart", root, "ReStartWaypoint").AddComponent<ReStartWP>();
        restart.JamesKRLine = james.KRLine.transform;
        restart.JessiKRLine = jessi.KRLine.transform;
        Button("Save", root, "XmlSave").AddComponent<CreateText>();

        // Layout adapters and read-outs.
        GameObject layout = Go("Layout", root);
        Label("Orientation", layout, string.Empty).gameObject.AddComponent<TextOrientation>();
        UICamera uiCam = uiCamera.GetComponent<UICamera>();
        Sprite("ContentWindow", layout, "ContentWindow").gameObject.AddComponent<ContentWindow>().Ucam = uiCam;
        // Each infosize gets exactly one of its flags set (no1, no2, no3 or ContentBox). The last
        // two also receive the UI camera.
        Label("OrthoSize", layout, string.Empty).gameObject.AddComponent<infosize>().no1 = true;
        Label("ScreenSize", layout, string.Empty).gameObject.AddComponent<infosize>().no2 = true;
        infosize boxWidth = Label("BoxWidth", layout, string.Empty).gameObject.AddComponent<infosize>();
        boxWidth.no3 = true;
        boxWidth.Ucam = uiCam;
        infosize box = Sprite("ContentBox", layout, "ContentBox").gameObject.AddComponent<infosize>();
        box.ContentBox = true;
        box.Ucam = uiCam;
        // Each camerainfo label shows one read-out, chosen by setting a single flag.
        CameraInfo(layout, "Zoom").zoom = true;
        CameraInfo(layout, "Pitch").X = true;
        CameraInfo(layout, "Yaw").Y = true;
        CameraInfo(layout, "Resolution").WidthSize = true;
        GameObject pivot = Go("PivotPanel", layout);
        UIPanel pivotPanel = pivot.AddComponent<UIPanel>();
        pivotPanel.width = 200;
        pivotPanel.height = 100;
        pivot.AddComponent<SubMenuPivotSet>().PivotObj = subMenu;

        GameObject canvas = Go("Canvas");
        canvas.AddComponent<CanvasScaler>();
        canvas.AddComponent<ScaleSet>();
        canvas.AddComponent<ScreenMatchModeSet>();
        Go("TransformTool");
        GetCam getCam = Go("GetCam").AddComponent<GetCam>();
        // tr is Jessi's EX-HN right-side group, while getValue holds the KyungHyulPointB of each
        // child of James's EX-HN right-side group.
        getCam.tr = jessi.Points.transform.Find("EX-HN/R");
        getCam.getValue = Children(james.Points.transform.Find("EX-HN/R")).Select(t => t.GetComponent<KyungHyulPointB>()).ToArray();
    }

    /// <summary>
    /// Returns the James, Jessi and mouth tag groups for one language. It needs the Kor, Eng and
    /// Chn children that BuildModel and BuildMouth create under each Tag.
    /// </summary>
    static GameObject[] TagGroups(string language, Model james, Model jessi, GameObject mouth) =>
        new[] { james.Tag.transform.Find(language).gameObject, jessi.Tag.transform.Find(language).gameObject, mouth.transform.Find("Tag/" + language).gameObject };

    /// <summary>
    /// Adds a camerainfo to a new empty label and points its _label back at that label.
    /// </summary>
    static camerainfo CameraInfo(GameObject parent, string name)
    {
        UILabel label = Label(name, parent, string.Empty);
        camerainfo info = label.gameObject.AddComponent<camerainfo>();
        info._label = label;
        return info;
    }

    static GameObject Skin(GameObject parent, string name, bool transparency, string flag, string swap)
    {
        // Hidden when the name starts with "AlphaOff". The button calls the side flag method,
        // AlphaColorSliderControl and the on/off method named by swap.
        GameObject button = Wire(Sprite(name, parent, name, !name.StartsWith("AlphaOff")).gameObject, null, flag, "AlphaColorSliderControl", swap);
        AlphaControl alpha = button.AddComponent<AlphaControl>();
        alpha.transparency = transparency;
        alpha.Td = Shader.Find("Transparent/Diffuse");
        alpha.Diff = Shader.Find("Diffuse");
        return button;
    }

    /// <summary>A pen colour button at the bottom left, with its (disabled) UI collider on layer 5.</summary>
    static UISprite PenColor(GameObject pen, string color, float x)
    {
        UISprite button = Sprite(color, pen, "Pen_" + color);
        // A fixed y of -600. Height and width are both 60, matching the collider.
        button.transform.localPosition = new Vector3(x, -600, 0);
        button.width = button.height = 60;
        BoxCollider collider = button.gameObject.AddComponent<BoxCollider>();
        collider.size = new Vector3(60, 60, 1);
        collider.enabled = false;
        Wire(button.gameObject, pen, "LineColorSet" + color);
        return button;
    }
}
