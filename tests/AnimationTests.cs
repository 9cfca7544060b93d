/*
 * Scripts a Viewer with text commands and checks the meridian waypoint flow, the combination menu
 * and the points' material colours by looking objects up by scene path. Selected runs any setup
 * commands first and only then opens the EX-HN tab and clicks grid entry 3, so a model switch
 * given as setup is in place before the point is chosen. PathPoint reads the world position of a
 * numbered child of a path under /WaypointPaths. The flow assertions compare movers against those
 * points, and each wait is placed to land before or after a step boundary.
 */
using UnityEngine;
using Xunit;

/// <summary>The meridian flow, the combinations and the points' colours.</summary>
public class AnimationTests
{
    /// <summary>
    /// Sub-menu grid whose entries are clones named "&lt;number&gt;(Clone)".
    /// </summary>
    const string Grid = "/UI Root/SubMenu/Scroll View/KHUIGrid/";
    /// <summary>
    /// Points sit below this prefix as region/side/number, as in EX-HN/R/5.
    /// </summary>
    const string James = "/James/Extra Meridian/";
    const string Combis = "/UI Root/CombiMenu/Scroll View/CombiGrid/";

    static Viewer Selected(params string[] before)
    {
        Viewer viewer = new Viewer();
        viewer.Run(before);
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + "3(Clone)\"");
        return viewer;
    }

    /// <summary>
    /// Index i names the path child, and .position is the world position, so movers and path points
    /// compare directly whatever their parents.
    /// </summary>
    static Vector3 PathPoint(string path, int i) => Viewer.Find("/WaypointPaths/" + path + "/" + i).transform.position;

    [Fact]
    public void The_flow_runs_the_regions_groups_in_turn_in_steps_of_two_and_loops()
    {
        Viewer viewer = Selected();
        viewer.Run("click \"/UI Root/Restart\"");
        Transform first = Viewer.Find("/Waypoints1/EX-HN/Group1/Mover").transform, second = Viewer.Find("/Waypoints1/EX-HN/Group2/Mover").transform;
        Vector3 start = PathPoint("Waypoints1_EX-HN_1", 0), step = PathPoint("Waypoints1_EX-HN_1", 2), end = PathPoint("Waypoints1_EX-HN_1", 8);
        // Right after Restart, group 1's mover sits exactly on path point 0.
        Assert.Equal(start, first.position);
        viewer.Run("wait 1.9");
        // At 1.9 s the region's waypoint group is still inactive in itself (activeSelf), so the
        // flow is not shown yet.
        Assert.False(Viewer.Find("/Waypoints1/EX-HN").activeSelf);
        viewer.Run("wait 0.3");
        // At 2.2 s the mover is below point 0 but above point 2, so the first step is under way,
        // and its trail stays off while it travels.
        Assert.True(first.position.y < start.y && first.position.y > step.y);
        Assert.False(first.GetComponent<TrailRenderer>().enabled);
        // Four steps of 0.25 s to point 8, the last one travelled in full.
        viewer.Run("wait 1");
        // At 3.2 s group 1 has reached point 8 and switched its trail on. Group 2's mover still
        // waits at its own path start, so the groups run one after another.
        Assert.Equal(end, first.position);
        Assert.True(first.GetComponent<TrailRenderer>().enabled);
        Assert.Equal(PathPoint("Waypoints1_EX-HN_2", 0), second.position);
        viewer.Run("wait 2.1");
        // At 5.3 s group 1's trail is off again and group 2 has left its start. TweenPartNum 1
        // marks the second group as the running part.
        Assert.False(first.GetComponent<TrailRenderer>().enabled);
        Assert.True(second.position.y < PathPoint("Waypoints1_EX-HN_2", 0).y);
        Assert.Equal(1, Viewer.Get<WaypointManage>("/Waypoints1/EX-HN").TweenPartNum);
        viewer.Run("wait 2.85");
        // At 8.15 s TweenPartNum is back to 0 and group 1's mover is between points 2 and 8 again,
        // so the flow has looped to the first group.
        Assert.Equal(0, Viewer.Get<WaypointManage>("/Waypoints1/EX-HN").TweenPartNum);
        Assert.True(first.position.y > end.y && first.position.y < step.y);

        // A restart mid-move: the new move replaces the running one, the trail waits and the steps run to point 8.
        viewer.Run("click \"/UI Root/Restart\"", "wait 2.2");
        // 2.2 s after the second Restart the trail is still off, as after the first one, so the
        // trail state of the interrupted move is not carried over.
        Assert.False(first.GetComponent<TrailRenderer>().enabled);
        viewer.Run("wait 1");
        Assert.Equal(end, first.position);
    }

    [Fact]
    public void Restart_shows_only_the_regions_lines_then_all_and_runs_the_flow_of_the_current_model()
    {
        // The James button is clicked as setup. The flow that follows is expected on Waypoints2,
        // not Waypoints1, that is, on the set of the model it switches to.
        Viewer viewer = Selected("click \"/UI Root/RightBack/01_JamesBtn\"");
        viewer.Run("click \"/UI Root/Restart\"");
        // Restart narrows both models' KRLine groups to the selected region's line: EX-HN shown,
        // EX-LE hidden.
        foreach (string model in new[] { "/James/KRLine/", "/Jessi/KRLine/" })
        {
            Assert.True(Viewer.Find(model + "EX-HN").activeSelf);
            Assert.False(Viewer.Find(model + "EX-LE").activeSelf);
        }
        // While the lines are narrowed, the Restart sprite's alpha is 200/255 ≈ 0.784, compared to
        // three decimals.
        Assert.Equal(200f / 255f, Viewer.Get<UISprite>("/UI Root/Restart").color.a, 3);
        viewer.Run("wait 2.2");
        Assert.True(Viewer.Find("/Waypoints2/EX-HN").activeSelf);
        Assert.False(Viewer.Find("/Waypoints1/EX-HN").activeSelf);
        Assert.True(Viewer.Find("/Waypoints2/EX-HN/Group1/Mover").transform.position.y < PathPoint("Waypoints2_EX-HN_1", 0).y);

        // A second Restart click brings every line back, returns the button to white and hides the
        // waypoint group at once.
        viewer.Run("click \"/UI Root/Restart\"");
        Assert.True(Viewer.Find("/James/KRLine/EX-LE").activeSelf && Viewer.Find("/Jessi/KRLine/EX-B").activeSelf);
        Assert.Equal(Color.white, Viewer.Get<UISprite>("/UI Root/Restart").color);
        Assert.False(Viewer.Find("/Waypoints2/EX-HN").activeSelf);
        viewer.Run("wait 2.1");
        // Yet 2.1 s later the group is shown again, so the flow itself still restarts after the
        // second click.
        Assert.True(Viewer.Find("/Waypoints2/EX-HN").activeSelf);
    }

    [Fact]
    public void A_combination_twinkles_its_points_shows_its_texts_and_clears_the_view()
    {
        Viewer viewer = Selected();
        // Restart and a 2.2 s wait leave the flow running before the Combi tab opens. The later
        // check that Waypoints1 is hidden then shows that choosing a combination stops it.
        viewer.Run("click \"/UI Root/Restart\"", "wait 2.2", "click \"/UI Root/CombiTab/Combi\"");
        Assert.False(Viewer.Find("/UI Root/SubMenu").activeSelf);
        Assert.True(Viewer.Find("/UI Root/CombiTab/Combi/On").activeSelf);
        // With Korean as the starting language, the Korean title label is filled and only the Kor
        // child of each entry is active.
        Assert.Equal("배혈", Viewer.Get<UILabel>("/UI Root/CombiMenu/Title/Label").text);
        Assert.True(Viewer.Find(Combis + "Insomnia/Kor").activeSelf);
        Assert.False(Viewer.Find(Combis + "Insomnia/Eng").activeSelf);

        viewer.Run("click \"" + Combis + "Headache\"");
        Transform twinkles = Viewer.Find("/CombiTwinkle").transform;
        // Twinkle markers are placed on the combination's points, and a marker with nothing to
        // show is parked at (9999, -9999, -9999).
        Assert.Equal(Viewer.Find(James + "EX-HN/R/5").transform.position, twinkles.GetChild(1).position);
        Assert.Equal(new Vector3(9999, -9999, -9999), twinkles.GetChild(2).position);
        // The marker takes the point's own material colour in its _ColorTint property.
        Assert.Equal(Viewer.Get<Renderer>(James + "EX-HN/R/5").material.color, twinkles.GetChild(1).GetComponent<Renderer>().material.GetColor("_ColorTint"));
        Assert.Equal("MenuSub_On", Viewer.Get<UISprite>(Combis + "Headache").spriteName);
        Assert.Equal("두통", TouchControl.oneThis.TitleKorUl.GetComponent<UILabel>().text);
        Assert.Equal("Headache", TouchControl.oneThis.TitleEngUl.GetComponent<UILabel>().text);
        Assert.StartsWith("Yintang (EX-HN3)", Viewer.Get<UILabel>("/UI Root/CombiMenu/EngText/Label").text);
        // The point's ruler is hidden while a combination is shown.
        Assert.False(Viewer.Find("/James/Rulers/Ruler_EX-HN3_V").activeSelf);
        Assert.False(Viewer.Find("/Waypoints1/EX-HN").activeSelf);
        viewer.Run("wait 0.7");
        // After 0.7 s the camera is back at (0, 140, 300) with field of view 20, checked to within
        // 0.01 units.
        Assert.Equal(20f, Camera.main.fieldOfView, 1);
        Assert.True((new Vector3(0, 140, 300) - Camera.main.transform.position).magnitude < 0.01f);

        viewer.Run("click \"" + Combis + "Insomnia\"");
        // Picking another entry switches the earlier entry's sprite back to MenuSub_Off and moves
        // marker 0 to the new combination's first point.
        Assert.Equal("MenuSub_Off", Viewer.Get<UISprite>(Combis + "Headache").spriteName);
        Assert.Equal(Viewer.Find(James + "EX-HN/R/1").transform.position, twinkles.GetChild(0).position);
        Assert.StartsWith("사신총(EX-HN1)", Viewer.Get<UILabel>("/UI Root/CombiMenu/KorText/Label").text);
    }

    [Fact]
    public void The_combination_menu_opens_in_the_current_language()
    {
        Viewer viewer = new Viewer();
        // English is chosen on a fresh viewer before the menu opens.
        viewer.Run("click \"/UI Root/TopBar/Eng\"", "click \"/UI Root/CombiTab/Combi\"");
        Assert.Equal("Combination", Viewer.Get<UILabel>("/UI Root/CombiMenu/Title/Label2").text);
        // The title switches language by colour: the English label is white and the Korean one
        // clear, while both stay active.
        Assert.Equal(Color.white, Viewer.Get<UILabel>("/UI Root/CombiMenu/Title/Label2").color);
        Assert.Equal(Color.clear, Viewer.Get<UILabel>("/UI Root/CombiMenu/Title/Label").color);
        Assert.True(Viewer.Find(Combis + "Headache/Eng").activeSelf);
        Assert.False(Viewer.Find(Combis + "Headache/Kor").activeSelf);
        Assert.Equal(Color.white, Viewer.Get<UILabel>("/UI Root/CombiTab/Combi/EngLabel").color);
    }

    [Fact]
    public void Points_start_in_their_colours_translucent_where_not_lite_and_tags_and_rims_follow()
    {
        Viewer viewer = new Viewer();
        // faint keeps the default colour's RGB at alpha 50/255.
        Color red = Scenes.DefaultColors[0], faint = new Color(red.r, red.g, red.b, 50 / 255f);
        // In the full build point 3 is opaque, point 9 is faint on both models, and point 1's
        // child spot shares the opaque colour.
        Assert.Equal(red, Viewer.Get<Renderer>(James + "EX-HN/R/3").material.color);
        Assert.Equal(faint, Viewer.Get<Renderer>(James + "EX-HN/R/9").material.color);
        Assert.Equal(faint, Viewer.Get<Renderer>("/Jessi/Extra Meridian/EX-HN/R/9").material.color);
        Assert.Equal(red, Viewer.Get<Renderer>(James + "EX-HN/R/1/1").sharedMaterial.color);
        Material[] tag = Viewer.Get<Renderer>("/James/MainTag").sharedMaterials;
        Assert.Equal(Color.white, tag[0].color);
        // MainTag's second shared material is red at alpha 0.56.
        Assert.Equal(new Color(1, 0, 0, 0.56f), tag[1].color);

        viewer.Run("click \"/UI Root/CombiTab/Combi\"", "wait 0.5");
        // The expected rim power is recomputed from the current Time.time: PingPong at 6 units per
        // second between 0 and 4. At Time.time 0.9 this gives 8 − 5.4 = 2.6. The markers and the
        // combination's points must carry the same value in the same frame.
        float rim = Mathf.PingPong(Time.time * 6, 4);
        Assert.Equal(rim, Viewer.Get<Renderer>("/CombiTwinkle/3").material.GetFloat("_RimPower"));
        Assert.Equal(rim, Viewer.Get<Renderer>(James + "EX-HN/R/5").material.GetFloat("_RimPower"));

        // The new viewer is built without keeping the reference, and the assertions after it
        // expect Lite colours from the static lookups. The child spot turns faint, point 3 stays
        // opaque and point 9 stays faint.
        new Viewer(lite: true);
        Assert.Equal(faint, Viewer.Get<Renderer>(James + "EX-HN/R/1/1").sharedMaterial.color);
        Assert.Equal(red, Viewer.Get<Renderer>(James + "EX-HN/R/3").material.color);
        Assert.Equal(faint, Viewer.Get<Renderer>(James + "EX-HN/R/9").material.color);
    }
}
