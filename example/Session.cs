/*
 * Drives a run of the viewer from text commands. The constructor resets Host, registers builders
 * for scenes 0 and 1, loads scene 0 and runs one frame. Run hands each line to Execute, which
 * takes the command word off the front and then acts on the rest: it changes input state, sends
 * gesture or click messages, or sets a field by reflection. Most commands then advance Host by one
 * frame unless a quit was requested. Object arguments are resolved by path through Resolve, Find
 * and Child, and Screen prints a text picture of what is visible.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;

/// <summary>
/// One run of the viewer: scene 0 built and started, scene 1 registered for LoadSceneAsync(1), and
/// the commands of README.md, each followed by one frame of 1/60 s.
/// </summary>
public class Session
{
    public const float FrameTime = 1f / 60f;

    public Session(bool lite)
    {
        // Host is reset first so the delay, data path and scene registrations below start from a
        // fresh Host; scene 1 is only built when loaded, with lite captured by the lambda.
        Host.Reset();
        Host.LoadDelay = 1f;
        Application.dataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        Host.RegisterScene(0, Scenes.Loading);
        Host.RegisterScene(1, () => Scenes.MainScene(lite));
        // Loading scene 0 and running one frame makes its objects exist before the first command
        // arrives.
        Host.LoadScene(0);
        Host.RunFrame(FrameTime);
    }

    /// <summary>Runs one command line; false once the program should end.</summary>
    public bool Run(string line)
    {
        // Only FormatException is caught, as thrown by Number's float.Parse or by
        // Convert.ChangeType in Set; the session then keeps going by returning true.
        try { return Execute(line); }
        catch (FormatException) { Console.WriteLine("bad number in: " + line); return true; }
    }

    bool Execute(string line)
    {
        List<string> words = Split(line);
        if (words.Count == 0) return true;
        string command = words[0];
        // Dropping the command word leaves just the arguments, so Number and Resolve index them
        // from 0.
        words.RemoveAt(0);
        switch (command)
        {
            case "quit": return false;
            case "wait":
                // Seconds become frames, e.g. "wait 0.5" gives Math.Round(0.5 / (1/60)) = 30
                // frames; a missing argument gives 0 frames, and the loop stops early on a quit.
                // No extra frame follows, because this case returns directly.
                for (int i = (int)Math.Round(Number(words, 0) / FrameTime); i > 0 && !Host.QuitRequested; i--) Host.RunFrame(FrameTime);
                return !Host.QuitRequested;
            case "screen": Console.Write(Screen()); break;
            case "click": Click(words); break;
            case "set": Set(words); break;
            case "tap":
                // The tap position is kept as the mouse position, and the collider hit by a ray
                // from the main camera through it becomes the Selection (null if nothing is hit).
                Input.mousePosition = new Vector3(Number(words, 0), Number(words, 1), 0);
                RaycastHit hit;
                GameObject selection = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity) ? hit.collider.gameObject : null;
                Gesture("OnTap", new TapGesture { Selection = selection, Position = Input.mousePosition });
                break;
            // Drag, pan, rdrag and pinch take only deltas from their arguments and reuse the mouse
            // position last set by tap, press or move.
            case "drag": Gesture("OnDrag", new DragGesture { DeltaMove = new Vector2(Number(words, 0), Number(words, 1)), Position = Input.mousePosition }); break;
            case "pan": Gesture("OnTwoFingerDrag", new DragGesture { DeltaMove = new Vector2(Number(words, 0), Number(words, 1)), Position = Input.mousePosition }); break;
            case "rdrag": Gesture("OnRightClickDrag", new DragGesture { DeltaMove = new Vector2(Number(words, 0), Number(words, 1)), Position = Input.mousePosition }); break;
            case "pinch": Gesture("OnPinch", new PinchGesture { Delta = Number(words, 0), Position = Input.mousePosition }); break;
            case "press":
                Input.mousePosition = new Vector3(Number(words, 0), Number(words, 1), 0);
                // Button 0 stays held across later commands until "release"; "move" changes the
                // position while it is held.
                Input.SetMouseButton(0, true);
                break;
            case "move": Input.mousePosition = new Vector3(Number(words, 0), Number(words, 1), 0); break;
            case "release": Input.SetMouseButton(0, false); break;
            case "key":
                KeyCode key;
                // The argument must parse as a KeyCode name, e.g. "key Escape".
                if (words.Count == 0 || !Enum.TryParse(words[0], out key)) { Console.WriteLine("unknown key"); return true; }
                Input.PressKey(key);
                break;
            case "type":
                // The text comes from the raw line rather than the split words, so "type hello
                // world" gives "hello  world", quotes and spaces kept; a bare "type" gives an
                // empty string.
                GameObject field = Host.AllObjects.FirstOrDefault(o => o.GetComponent<SearchText>() != null);
                if (field == null || !field.activeInHierarchy) { Console.WriteLine("no search field"); return true; }
                field.GetComponent<InputField>().text = line.Trim().Length > 4 ? line.Trim().Substring(5) : string.Empty;
                break;
            case "orient":
                ScreenOrientation orientation;
                if (words.Count == 0 || !Enum.TryParse(words[0], out orientation)) { Console.WriteLine("unknown orientation"); return true; }
                // Width and height are swapped only when crossing between portrait and landscape,
                // e.g. 1080×1920 with "orient LandscapeLeft" becomes 1920×1080; other orientation
                // values change no size.
                bool wasPortrait = UnityEngine.Screen.height > UnityEngine.Screen.width;
                bool portrait = orientation == ScreenOrientation.Portrait || orientation == ScreenOrientation.PortraitUpsideDown;
                bool landscape = orientation == ScreenOrientation.LandscapeLeft || orientation == ScreenOrientation.LandscapeRight;
                if ((portrait && !wasPortrait) || (landscape && wasPortrait))
                    UnityEngine.Screen.SetResolution(UnityEngine.Screen.height, UnityEngine.Screen.width, true);
                UnityEngine.Screen.orientation = orientation;
                break;
            case "size": UnityEngine.Screen.SetResolution((int)Number(words, 0), (int)Number(words, 1), true); break;
            // An unknown command returns without running a frame.
            default: Console.WriteLine("unknown command: " + command); return true;
        }
        // The second check catches a quit requested during the frame just run.
        if (!Host.QuitRequested) Host.RunFrame(FrameTime);
        if (Host.QuitRequested) Console.WriteLine("quit");
        return !Host.QuitRequested;
    }

    /// <summary>A UI touch: OnClick to the object, then the given methods (its button's own calls go through UIButtonMessage).</summary>
    void Click(List<string> words)
    {
        // Resolve consumes the path words, so whatever words remain are method names, sent after
        // OnClick.
        GameObject target = Resolve(words);
        if (target == null) return;
        if (!target.activeInHierarchy) { Console.WriteLine("not active: " + Path(target)); return; }
        Collider collider = target.GetComponent<Collider>();
        if (collider != null && !collider.enabled) { Console.WriteLine("collider disabled: " + Path(target)); return; }
        // OnClick reaches any UIButtonMessage on the object, which forwards its own method to its
        // wired target.
        target.SendMessage("OnClick");
        foreach (string method in words) target.SendMessage(method);
    }

    /// <summary>An inspector change: COMPONENT.FIELD VALUE on the object at PATH (inactive objects too).</summary>
    void Set(List<string> words)
    {
        GameObject target = Resolve(words);
        if (target == null) return;
        // After the path, words[0] must be "Component.Field" with at least one value word; the
        // component is matched by its exact short type name, first match wins.
        string[] member = words.Count > 1 ? words[0].Split('.') : new string[0];
        Component component = member.Length == 2 ? target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == member[0]) : null;
        // GetField with only a name finds public fields only.
        System.Reflection.FieldInfo info = component == null ? null : component.GetType().GetField(member[1]);
        if (info == null) { Console.WriteLine("no such field"); return; }
        // The value is re-joined with single spaces, so repeated spaces survive only if they were
        // quoted.
        string value = string.Join(" ", words.Skip(1));
        info.SetValue(component, info.FieldType == typeof(string) ? value : Convert.ChangeType(value, info.FieldType, CultureInfo.InvariantCulture));
    }

    static void Gesture(string message, object gesture)
    {
        GameObject touch = GameObject.Find("TouchControl");
        // A missing TouchControl drops the gesture, but Execute still runs a frame after it.
        if (touch == null) { Console.WriteLine("no TouchControl"); return; }
        touch.SendMessage(message, gesture);
    }

    /// <summary>Takes the object path from the front of the words: quoted, or the longest run of words naming an object.</summary>
    static GameObject Resolve(List<string> words)
    {
        // The longest prefix is tried first so names with spaces resolve: for ["/UI", "Root",
        // "UIRoot.manualHeight", "1080"], n=4 and n=3 match nothing, and n=2 finds "/UI Root",
        // leaving the field and value.
        for (int n = words.Count; n > 0; n--)
        {
            GameObject found = Find(string.Join(" ", words.Take(n)));
            if (found != null) { words.RemoveRange(0, n); return found; }
        }
        Console.WriteLine("no such object");
        return null;
    }

    /// <summary>Finds "/A/B/C" (or "A/B/C") from a root object by names, inactive objects included.</summary>
    public static GameObject Find(string path)
    {
        // Empty entries are dropped, so a leading slash or doubled slashes are ignored, and "" or
        // "/" gives null.
        string[] names = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        if (names.Length == 0) return null;
        // If several parentless objects share the first name, the first whose whole path resolves
        // is returned.
        foreach (GameObject root in Host.AllObjects.Where(o => o.transform.parent == null && o.name == names[0]))
        {
            Transform t = root.transform;
            for (int i = 1; t != null && i < names.Length; i++) t = Child(t, names[i]);
            if (t != null) return t.gameObject;
        }
        return null;
    }

    /// <summary>The child of that name; "name[n]" takes the n-th (from 0) of several children of one name.</summary>
    static Transform Child(Transform parent, string name)
    {
        int open = name.LastIndexOf('['), index;
        // For "Dot[1]", open is 3 and Substring(4, 1) is "1", so the second child named "Dot" is
        // returned, or null if there are fewer; a name without a valid [n] falls back to
        // Transform.Find.
        if (open < 0 || !name.EndsWith("]") || !int.TryParse(name.Substring(open + 1, name.Length - open - 2), out index)) return parent.Find(name);
        return Scenes.Children(parent).Where(c => c.name == name.Substring(0, open)).Skip(index).FirstOrDefault();
    }

    public static string Path(GameObject go)
    {
        string path = string.Empty;
        // The path is built leaf to root by prepending, e.g. "/UI Root/Portrait/Title", the same
        // form Find accepts.
        for (Transform t = go.transform; t != null; t = t.parent) path = "/" + t.name + path;
        return path;
    }

    /// <summary>The renderer's stand-in: what a user would see on the screen now.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        Camera camera = Camera.main;
        if (camera != null)
            sb.AppendLine("camera " + V(camera.transform.position) + " rot " + V(camera.transform.eulerAngles) + " fov " + F(camera.fieldOfView));
        foreach (GameObject go in Host.AllObjects.Where(o => o.activeInHierarchy))
        {
            UILabel label = go.GetComponent<UILabel>();
            // Labels are listed only when enabled, not fully transparent and not empty; newlines
            // are escaped so each item stays on one output line.
            if (label != null && label.enabled && label.color.a > 0 && !string.IsNullOrEmpty(label.text))
                sb.AppendLine("label " + Path(go) + " \"" + label.text.Replace("\n", "\\n") + "\" " + Hex(label.color));
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && sprite.enabled && sprite.color.a > 0)
                sb.AppendLine("sprite " + Path(go) + " " + sprite.spriteName + " " + Hex(sprite.color) + (go.transform.eulerAngles.z != 0 ? " rot " + F(go.transform.eulerAngles.z) : string.Empty));
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.color.a > 0)
                sb.AppendLine("image " + Path(go) + " " + Hex(image.color));
            Renderer renderer = go.GetComponent<Renderer>();
            if (renderer == null || !renderer.enabled || camera == null) continue;
            Vector3 p = camera.WorldToScreenPoint(go.transform.position);
            // Only the object's pivot is projected, not its bounds; objects behind the camera (z
            // <= 0) or outside the screen rectangle are left out, as are all renderers when there
            // is no main camera.
            if (p.z <= 0 || p.x < 0 || p.y < 0 || p.x > UnityEngine.Screen.width || p.y > UnityEngine.Screen.height) continue;
            Material[] materials = renderer.sharedMaterials;
            // The colour is that of the first shared material, and "transparent" is added when its
            // shader name starts with "Transparent".
            sb.AppendLine("object " + Path(go) + " (" + F(p.x) + ", " + F(p.y) + ") " + (materials.Length > 0 ? Hex(materials[0].color) : "-") + (materials.Length > 0 && materials[0].shader != null && materials[0].shader.name.StartsWith("Transparent") ? " transparent" : string.Empty));
        }
        foreach (VectorLine line in VectorLine.Lines)
            foreach (var segment in line.DrawnSegments)
                if (segment.color.a > 0)
                    sb.AppendLine("line (" + F(segment.from.x) + ", " + F(segment.from.y) + ")-(" + F(segment.to.x) + ", " + F(segment.to.y) + ") " + Hex(segment.color));
        return sb.ToString();
    }

    /// <summary>
    /// At most one decimal, invariant culture: 12.34 gives "12.3" and 3.0 gives "3".
    /// </summary>
    static string F(float f) => f.ToString("0.#", CultureInfo.InvariantCulture);
    static string V(Vector3 v) => "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")";
    /// <summary>
    /// Channels in RGBA order are clamped, scaled to 0–255 and rounded: (1, 0, 0, 0.5) gives 127.5,
    /// which Math.Round takes to 128, so the result is "#FF000080".
    /// </summary>
    static string Hex(Color c) => "#" + string.Concat(new[] { c.r, c.g, c.b, c.a }.Select(x => ((int)Math.Round(Mathf.Clamp01(x) * 255)).ToString("X2")));

    /// <summary>
    /// A missing argument gives 0; text that is not a number throws the FormatException that Run
    /// catches.
    /// </summary>
    static float Number(List<string> words, int i) =>
        i < words.Count ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0f;

    /// <summary>Splits on spaces, keeping "quoted words" together.</summary>
    static List<string> Split(string line)
    {
        List<string> words = new List<string>();
        StringBuilder word = null;
        bool quoted = false;
        foreach (char c in line.Trim())
        {
            // A quote toggles quoted mode and starts a word, so "" yields an empty word; the quote
            // characters themselves are dropped, and ab"c d" becomes "abc d".
            if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); continue; }
            // Runs of unquoted spaces produce no empty words.
            if (c == ' ' && !quoted) { if (word != null) words.Add(word.ToString()); word = null; continue; }
            (word = word ?? new StringBuilder()).Append(c);
        }
        if (word != null) words.Add(word.ToString());
        return words;
    }
}
