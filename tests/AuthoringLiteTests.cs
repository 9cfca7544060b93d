/*
 * Checks saving and reading of per-point camera views in XML files, and the Lite build's point
 * list, search, taps, rulers and colours. Authoring builds a viewer, copies every file under
 * Resources into a fresh temporary folder and points Application.dataPath at it, so the scripts'
 * saves land in the copy. Views loads a file from that copy anew on each call, so assertions read
 * what is on disk. xUnit builds one instance per test and calls Dispose after it, which removes
 * that test's folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>Point camera views (CreateText, KyungHyulPointB, GetCam) and the Lite build.</summary>
public sealed class AuthoringLiteTests : IDisposable
{
    const string Grid = "/UI Root/SubMenu/Scroll View/KHUIGrid/";
    const string James = "/James/Extra Meridian/";
    /// <summary>
    /// Unique per instance: the "N" format gives 32 hex digits without hyphens.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "viewer-" + Guid.NewGuid().ToString("N"));

    public void Dispose()
    {
        // Tests that never call Authoring have no folder, hence the check. The delete is
        // recursive.
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }

    /// <summary>The full viewer with Application.dataPath moved to a temporary copy of the resources.</summary>
    Viewer Authoring()
    {
        Viewer viewer = new Viewer();
        // The source is read from dataPath as it stands after the viewer is built, before it is
        // redirected.
        string resources = Path.Combine(Application.dataPath, "Resources");
        foreach (string file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
        {
            // GetRelativePath keeps subfolders, so Resources/a/b.xml becomes
            // <data>/Resources/a/b.xml.
            string copy = Path.Combine(data, "Resources", Path.GetRelativePath(resources, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            // No overwrite flag is passed, and the folder is new, so no target exists yet.
            File.Copy(file, copy);
        }
        // Set last, so only code run after this point sees the copy.
        Application.dataPath = data;
        return viewer;
    }

    XmlElement Views(string file)
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(Path.Combine(data, "Resources", file));
        // Children of the root are keyed by point, as in EX-HN_R_3.
        return doc.DocumentElement;
    }

    /// <summary>
    /// Three commands joined by newlines. The 0.7 s wait lets the camera settle on the point's view
    /// before any gesture.
    /// </summary>
    static string Select(string region, int no) =>
        "click \"/UI Root/TabMenu/" + region + "\"\nclick \"" + Grid + no + "(Clone)\"\nwait 0.7";

    static void Run(Viewer viewer, string commands) => viewer.Run(commands.Split('\n'));

    [Fact]
    public void Save_adds_the_selected_points_view_then_updates_its_node_on_James_and_on_Jessi()
    {
        Viewer viewer = Authoring();
        Run(viewer, Select("EX-HN", 3) + "\ndrag 40 0\nwait 0.5\nclick \"/UI Root/Save\"\npinch 20\nwait 0.5\nclick \"/UI Root/Save\"");
        XmlElement root = Views("khCameraData.xml");
        // Two saves of the same point leave one node, so the second save updates it.
        Assert.Equal(new[] { "EX-HN_R_3" }, root.ChildNodes.Cast<XmlNode>().Select(n => n.Name));
        // The drag and pinch moved the camera off yaw 180 and fov 10, so the stored values below
        // are not just defaults.
        Assert.NotEqual(180f, Camera.main.transform.eulerAngles.y, 1);
        Assert.NotEqual(10f, Camera.main.fieldOfView, 1);
        // The stored text equals the float formatted with the invariant culture, so it uses a
        // decimal point.
        Assert.Equal(Camera.main.transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture), root["EX-HN_R_3"]["eulerAngles"]["y"].InnerText);
        Assert.Equal(Camera.main.fieldOfView.ToString(CultureInfo.InvariantCulture), root["EX-HN_R_3"]["FieldOfView"]["FOV"].InnerText);

        // After the model switch the view is saved to khCameraData2.xml with FOV "10", and the
        // first file still holds one node.
        Run(viewer, "click \"/UI Root/RightBack/01_JamesBtn\"\nwait 0.7\nclick \"/UI Root/Save\"");
        Assert.Equal("10", Views("khCameraData2.xml")["EX-HN_R_3"]["FieldOfView"]["FOV"].InnerText);
        Assert.Single(Views("khCameraData.xml").ChildNodes);
    }

    [Fact]
    public void LoadFromXml_creates_a_missing_file_with_a_view_facing_the_origin_and_reads_a_stored_view_back()
    {
        Viewer viewer = Authoring();
        // Point 5 has no stored view, so the load writes one: yaw about 249.9, x offset 0 and FOV
        // 12.
        Run(viewer, Select("EX-HN", 5) + "\nclick \"" + James + "EX-HN/R/5\" LoadFromXml");
        XmlElement view = Views("khCameraData.xml")["EX-HN_R_5"];
        Assert.Equal(249.9f, float.Parse(view["eulerAngles"]["y"].InnerText, CultureInfo.InvariantCulture), 1);
        Assert.Equal("0", view["positionOffset"]["x"].InnerText);
        Assert.Equal("12", view["FieldOfView"]["FOV"].InnerText);
        // The component itself stays at (0, 235, 0) after that first call.
        Assert.Equal(new Vector3(0, 235, 0), Viewer.Get<KyungHyulPointB>(James + "EX-HN/R/5").eulerAngles);
        // A stored view reads the same under a locale with a decimal comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // de-DE writes 249,9, yet the second load must still read 249.9, so the stored view is
        // read independently of the culture. The finally restores the thread's culture for later
        // code.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try { viewer.Run("click \"" + James + "EX-HN/R/5\" LoadFromXml"); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(249.9f, Viewer.Get<KyungHyulPointB>(James + "EX-HN/R/5").eulerAngles.y, 1);

        // A saved view for point 3 is read back into the component, matching the camera to three
        // decimals.
        Run(viewer, Select("EX-HN", 3) + "\ndrag 40 0\npinch 20\nwait 0.5\nclick \"/UI Root/Save\"");
        viewer.Run("click \"" + James + "EX-HN/R/3\" LoadFromXml");
        KyungHyulPointB point = Viewer.Get<KyungHyulPointB>(James + "EX-HN/R/3");
        Assert.Equal(Camera.main.transform.eulerAngles.y, point.eulerAngles.y, 3);
        Assert.Equal(Camera.main.fieldOfView, point.FOV, 3);
    }

    [Fact]
    public void The_editor_tools_capture_the_camera_copy_point_sets_read_the_radius_and_call_the_loader()
    {
        Viewer viewer = Authoring();
        string point = James + "EX-HN/R/5";
        // With isUpdate on, the component follows the camera: after a drag and pan its position
        // equals the camera's and pOffset is nonzero.
        Run(viewer, "set \"" + point + "\" KyungHyulPointB.isUpdate true\ndrag 40 0\npan 10 0\nwait 0.5");
        KyungHyulPointB james = Viewer.Get<KyungHyulPointB>(point);
        Assert.Equal(Camera.main.transform.position, james.position);
        Assert.NotEqual(Vector3.zero, james.pOffset);

        // doit copies James' point 5 values onto Jessi's point 5 and is then reset to false, so it
        // acts once.
        viewer.Run("set GetCam GetCam.doit true");
        KyungHyulPointB jessi = Viewer.Get<KyungHyulPointB>("/Jessi/Extra Meridian/EX-HN/R/5");
        Assert.Equal(james.position, jessi.position);
        Assert.Equal(james.pOffset, jessi.pOffset);
        Assert.False(Viewer.Get<GetCam>("/GetCam").doit);

        // LoadRadiusSize reads this PlayerPrefs key into the point's SphereCollider radius.
        PlayerPrefs.SetFloat("EX-HN_5_R_5", 1.5f);
        viewer.Run("click \"" + point + "\" LoadRadiusSize");
        Assert.Equal(1.5f, Viewer.Get<SphereCollider>(point).radius);
        // Run returns the output text, and the loader's output includes GOOD.
        Assert.Contains("GOOD", viewer.Run("click \"" + point + "\" LoadDataFromXml"));
    }

    [Fact]
    public void Lite_lists_and_taps_only_Lite_points_searches_Keywords2_and_uses_Lite_rulers_and_alpha()
    {
        Viewer viewer = new Viewer(lite: true);
        // In Lite the child spot's shared material is at alpha 50/255, while its parent point
        // stays opaque.
        Assert.Equal(50 / 255f, Viewer.Get<Renderer>(James + "EX-HN/R/1/1").sharedMaterials[0].color.a, 3);
        Assert.Equal(1f, Viewer.Get<Renderer>(James + "EX-HN/R/1").sharedMaterials[0].color.a);
        viewer.Run("type 영향", "wait 1");
        Transform results = Viewer.Find("/UI Root/TopBar/SearchResults/SearchGrid").transform;
        // After 1 s the search grid holds a single result, taken from the Lite keyword list.
        Assert.Equal(new[] { "상영향" }, Enumerable.Range(0, results.childCount).Select(i => results.GetChild(i).name));

        Vector3 p = Camera.main.WorldToScreenPoint(Viewer.Find(James + "EX-HN/R/10").transform.position);
        // Coordinates are formatted invariantly so the tap command gets a decimal point under any
        // culture.
        viewer.Run(FormattableString.Invariant($"tap {p.x} {p.y}"));
        // Point 10 is not a Lite point, so the tap lands on the body model instead.
        Assert.Same(Viewer.Find("/Model"), TouchControl.oneThis.tCollider);
        p = Camera.main.WorldToScreenPoint(Viewer.Find(James + "EX-HN/R/8").transform.position);
        viewer.Run(FormattableString.Invariant($"tap {p.x} {p.y}"));
        Assert.Same(Viewer.Find(James + "EX-HN/R/8"), TouchControl.oneThis.tCollider);
        // Tapping a Lite point lists no touched buttons.
        Assert.Equal(0, Viewer.Find("/UI Root/TouchedBtns/Grid").transform.childCount);

        Run(viewer, Select("EX-HN", 3));
        Transform grid = Viewer.Find(Grid).transform;
        // The sub-menu lists only the Lite points 1, 3, 5 and 8.
        Assert.Equal(new[] { "1(Clone)", "3(Clone)", "5(Clone)", "8(Clone)" }, Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name));
        // Lite rulers replace the regular ones, and RulerOff hides them too.
        Assert.True(Viewer.Find("/James/Rulers/LiteRuler_EX-HN3_V").activeSelf);
        Assert.False(Viewer.Find("/James/Rulers/Ruler_EX-HN3_V").activeSelf);
        viewer.Run("click \"/UI Root/Ruler/RulerOff\"");
        Assert.False(Viewer.Find("/James/Rulers/LiteRuler_EX-HN3_H").activeSelf);
    }

    [Fact]
    public void A_Lite_combination_restores_the_selected_points_child_spots_in_its_own_colour()
    {
        Viewer viewer = new Viewer(lite: true);
        // Point 1 is selected before the Headache combination is shown.
        Run(viewer, Select("EX-HN", 1) + "\nclick \"/UI Root/CombiTab/Combi\"\nclick \"/UI Root/CombiMenu/Scroll View/CombiGrid/Headache\"");
        Color own = Scenes.DefaultColors[0];
        Transform point = Viewer.Find(James + "EX-HN/R/1").transform;
        // All three of its child spots return in the default colour at alpha 50/255.
        Assert.Equal(3, point.childCount);
        for (int i = 0; i < point.childCount; i++)
            Assert.Equal(new Color(own.r, own.g, own.b, 50 / 255f), point.GetChild(i).GetComponent<Renderer>().material.color);
    }
}
