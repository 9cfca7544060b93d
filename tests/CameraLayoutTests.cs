using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The orbit camera and its gestures, and the layout adapters when the screen turns or resizes.</summary>
public class CameraLayoutTests
{
    const string Grid = "/UI Root/SubMenu/Scroll View/KHUIGrid/";
    const string Title = "/UI Root/ContentPanel/TitleBar/TitleEng";

    static string View(Viewer viewer, params string[] commands)
    {
        viewer.Run(commands);
        // Splits on newlines and keeps only the camera line.
        return viewer.Run("screen").Split('\n')[0];
    }

    static string Text(string language) => Viewer.Get<UILabel>("/UI Root/ContentPanel/" + language + "Scroll/" + language + "Ul/Text/01Location/2").text;

    static void Select(Viewer viewer, string no) => viewer.Run("click \"/UI Root/TabMenu/EX-HN\"", "click \"" + Grid + no + "(Clone)\"", "wait 0.7");

    [Fact]
    public void Drag_turns_by_the_dominant_axis_pan_and_right_drag_move_pinch_zooms_and_CameraReset_sets_fov_15()
    {
        Viewer viewer = new Viewer();
        // From the start at (0, 140, 300), a 100 px pan moves x by 20. A 100 px right-drag
        // followed by 0.3 s lowers y by 20.
        Assert.Equal("camera (20, 140, 300) rot (0, 180, 0) fov 20", View(viewer, "pan 100 0"));
        Assert.Equal("camera (20, 120, 300) rot (0, 180, 0) fov 20", View(viewer, "rdrag 0 100", "wait 0.3"));
        // The horizontal drags orbit the camera: yaw grows by 0.3 and x and z shift. Pitch stays 0
        // even after the 50/50 drag.
        Assert.Equal("camera (21.3, 120, 299.9) rot (0, 180.3, 0) fov 20", View(viewer, "drag 100 0", "drag 50 50"));
        // A vertical drag tilts pitch to 359.9, that is −0.1°, and lowers y by 0.6.
        Assert.Equal("camera (21.3, 119.4, 299.9) rot (359.9, 180.3, 0) fov 20", View(viewer, "drag 0 100"));
        // A 50 px pinch lowers fov by 0.2.
        Assert.Equal("camera (21.3, 119.4, 299.9) rot (359.9, 180.3, 0) fov 19.8", View(viewer, "pinch 50"));
        // CameraReset takes effect within 0.02 s, and the Zoom read-out shows 15.
        Assert.Contains("label /UI Root/Layout/Zoom \"15\"", viewer.Run("click TouchControl CameraReset", "wait 0.02", "screen"));
        Assert.Equal(15f, Camera.main.fieldOfView);
    }

    [Fact]
    public void Pitch_and_zoom_stay_in_their_limits_and_a_pan_past_eight_times_the_zoom_eases_back_to_the_point()
    {
        Viewer viewer = new Viewer();
        viewer.Run("drag 0 -100000");
        // Pitch clamps at 100 however far the drag goes.
        Assert.Equal(100f, TouchControl.oY);
        // Zoom clamps at 5 going in and at 45 going out.
        Assert.EndsWith("fov 5", View(viewer, "pinch 100000"));
        Assert.EndsWith("fov 45", View(viewer, "pinch -100000"));

        Select(viewer, "3");
        Vector3 view = Camera.main.transform.position;
        // A 1500 px pan moves the camera more than 100 units and is kept. After the further 200 px
        // pan, the camera is back on the point's view within 0.7 s.
        viewer.Run("pan 1500 0", "wait 0.7");
        Assert.True((Camera.main.transform.position - view).magnitude > 100);
        viewer.Run("pan 200 0", "wait 0.7");
        Assert.True((Camera.main.transform.position - view).magnitude < 0.01f);
    }

    [Fact]
    public void Gestures_wait_after_a_UI_touch_stop_under_the_pen_lock_and_follow_the_PC_mouse_buttons()
    {
        Viewer viewer = new Viewer();
        string start = View(viewer);
        // Just after a UI click, drag and pan are ignored, so the view string is unchanged.
        Assert.Equal(start, View(viewer, "click \"/UI Root/TabMenu/EX-HN\"", "drag 100 0", "pan 100 0"));
        // Arguments run left to right, so the old start is compared before the new view is stored
        // in it.
        Assert.NotEqual(start, start = View(viewer, "wait 0.3", "drag 100 0"));

        viewer.Run("click \"/UI Root/Pen/PenOff\"");
        // With the pen lock on, drag, pan and pinch all do nothing.
        Assert.Equal(start, View(viewer, "drag 100 0", "pan 100 0", "pinch 50"));
        Assert.NotEqual(start, start = View(viewer, "click \"/UI Root/Pen/PenOn\"", "wait 0.3", "drag 100 0"));

        // On touch, press/pan/release moves the camera. With PC set, the same sequence is ignored.
        Assert.NotEqual(start, start = View(viewer, "press 360 640", "pan 10 0", "release", "wait 0.3"));
        viewer.Run("set TouchControl TouchControl.PC true");
        Assert.Equal(start, View(viewer, "press 360 640", "pan 10 0", "release", "wait 0.3"));
        foreach (int button in new[] { 1, 2 })
        {
            // Holding mouse button 1 or 2 blocks the drag. After release and 0.3 s the drag works
            // again.
            Input.SetMouseButton(button, true);
            Assert.Equal(start, View(viewer, "wait 0.02", "drag 100 0"));
            Input.SetMouseButton(button, false);
            Assert.NotEqual(start, start = View(viewer, "wait 0.3", "drag 100 0"));
        }
    }

    [Fact]
    public void Turning_the_screen_sets_the_scaler_match_orientation_text_top_bar_and_read_outs_and_long_titles_are_shortened()
    {
        Viewer viewer = new Viewer();
        CanvasScaler scaler = Viewer.Get<CanvasScaler>("/Canvas");
        // In portrait the scaler keeps 720×1280 and matches width (0).
        Assert.Equal(new Vector2(720, 1280), scaler.referenceResolution);
        Assert.Equal(0, scaler.matchWidthOrHeight);
        string screen = viewer.Run("screen");
        // Each read-out is checked as label path, quoted text and a trailing space, so a longer
        // value would not pass.
        foreach (string label in new[] { "Orientation \"Portrait\"", "OrthoSize \"5\"", "ScreenSize \"720 : 1280\"", "BoxWidth \"161.28\"", "Zoom \"20\"", "Pitch \"0\"", "Yaw \"180\"", "Resolution \"720:720\"" })
            Assert.Contains("label /UI Root/Layout/" + label + " ", screen);
        // ContentBox width 161 is the whole-number form of the 161.28 BoxWidth read-out.
        Assert.Equal(new[] { 720, 286, 161, 1280, 720 }, new[] { Viewer.Get<UISprite>("/UI Root/Layout/ContentWindow").width, Viewer.Get<UISprite>("/UI Root/Layout/ContentWindow").height,
            Viewer.Get<UISprite>("/UI Root/Layout/ContentBox").width, Viewer.Get<UISprite>("/UI Root/Layout/ContentBox").height, Viewer.Get<UISprite>("/UI Root/TopBar").width });
        Assert.Equal(new Vector3(100, -50, 0), Viewer.Find("/UI Root/Layout/PivotPanel").transform.localPosition);

        Select(viewer, "3");
        viewer.Run("click \"/UI Root/TopBar/Eng\"");
        // In portrait the English title of point 3 keeps its Chinese name, but point 8's longer
        // title loses it.
        Assert.Equal("Yintang (EX-HN3, Hall of Impression, 印堂)", Viewer.Get<UILabel>(Title).text);
        Select(viewer, "8");
        Assert.Equal("Shangyingxiang (EX-HN8, Upper Welcome Fragrance)", Viewer.Get<UILabel>(Title).text);

        screen = viewer.Run("orient LandscapeLeft", "wait 0.2", "screen");
        // Landscape switches the match to height (1), widens the top bar to 2276 and shows point
        // 8's title in full.
        Assert.Equal(1, scaler.matchWidthOrHeight);
        Assert.Contains("label /UI Root/Layout/Orientation \"Landscape\"", screen);
        Assert.Contains("label /UI Root/Layout/ScreenSize \"1280 : 720\"", screen);
        Assert.Contains("label /UI Root/Layout/Resolution \"1280:1280\"", screen);
        Assert.Equal(2276, Viewer.Get<UISprite>("/UI Root/TopBar").width);
        Assert.Contains("label " + Title + " \"Shangyingxiang (EX-HN8, Upper Welcome Fragrance, 上迎香)\"", screen);
        // An unknown orientation leaves the last settings in place.
        viewer.Run("orient Unknown");
        Assert.Equal(1, scaler.matchWidthOrHeight);
        Assert.Equal("Landscape", Viewer.Get<UILabel>("/UI Root/Layout/Orientation").text);
        // A tall 1080×2340 screen shortens the title again.
        viewer.Run("size 1080 2340", "wait 0.3");
        Assert.Equal("Shangyingxiang (EX-HN8, Upper Welcome Fragrance)", Viewer.Get<UILabel>(Title).text);
    }

    [Fact]
    public void A_turned_screen_rewraps_the_selected_points_text_at_once_and_reloads_it_a_tenth_of_a_second_later()
    {
        Viewer viewer = new Viewer();
        Select(viewer, "3");
        Transform scroll = Viewer.Find("/UI Root/ContentPanel/KorScroll").transform;
        Assert.Contains("\n", Text("Kor"));
        viewer.Run("orient LandscapeLeft");
        Assert.DoesNotContain("\n", Text("Kor"));
        scroll.localPosition = new Vector3(0, 80, 0); // as the user's scroll would
        viewer.Run("wait 0.2");
        // Within 0.2 s the text is reloaded, which resets the scroll. A scroll made after that
        // stays put, so the reload runs once per turn.
        Assert.Equal(Vector3.zero, scroll.localPosition);
        scroll.localPosition = new Vector3(0, 80, 0);
        viewer.Run("wait 0.2");
        Assert.Equal(new Vector3(0, 80, 0), scroll.localPosition);

        // While another region is listed the text waits; it is rewrapped when its region is listed again.
        viewer.Run("click \"" + Grid + "1(Clone)\"", "wait 0.7", "click \"/UI Root/TabMenu/EX-B\"", "orient Portrait", "wait 0.3");
        // After switching to the EX-B tab and turning back to portrait, point 1 stays selected but
        // its text keeps the landscape wrapping.
        Assert.Equal("사신총 (四神聰, EX-HN1)", TouchControl.oneThis.TitleKorUl.GetComponent<UILabel>().text);
        Assert.DoesNotContain("\n", Text("Kor"));
        viewer.Run("click \"/UI Root/TabMenu/EX-HN\"");
        // Listing EX-HN again rewraps it.
        Assert.Contains("\n", Text("Kor"));
    }

    [Fact]
    public void In_English_and_Chinese_a_turned_screen_reloads_the_text_once_for_that_languages_label_width()
    {
        // The hidden Korean label keeps its old width, so it differs from the shown one after a turn.
        Viewer viewer = new Viewer();
        Select(viewer, "3");
        foreach (string language in new[] { "Eng", "Chn" })
        {
            Transform scroll = Viewer.Find("/UI Root/ContentPanel/" + language + "Scroll").transform;
            // The turn happens with that language shown. After 0.2 s its reload is done, so the
            // scroll set afterwards survives 0.1 s more.
            viewer.Run("click \"/UI Root/TopBar/" + language + "\"", "orient LandscapeLeft", "wait 0.2");
            scroll.localPosition = new Vector3(0, 80, 0);
            viewer.Run("wait 0.1");
            Assert.Equal(new Vector3(0, 80, 0), scroll.localPosition);
            viewer.Run("orient Portrait", "wait 0.2");
        }
        // Back in portrait the Chinese text is wrapped, and the next turn unwraps it at once.
        Assert.Contains("\n", Text("Chn"));
        viewer.Run("orient LandscapeLeft");
        Assert.DoesNotContain("\n", Text("Chn"));
    }
}
