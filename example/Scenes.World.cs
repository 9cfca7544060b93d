/*
 * Builds the 3D part of the scene from the static Points table. For each model, BuildModel creates
 * box-collider body parts, two skin renderers, one tag per language for every point, regular and
 * lite rulers, and point objects under "Extra Meridian"/region/R or L, followed by meridian
 * objects and one KRLine marker per region. The height factor scales only y coordinates. A point
 * marked Middle gets one object on R. Any other point is mirrored to L by negating x and the view
 * yaw, and the two are linked through Opposite. BuildMouth builds mouth points the same way and
 * adds their tags to the given model's list. Waypoints lays out the path points and the movers
 * that run along them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene 1, the 3D part: the James and Jessi models (body colliders, skin, extra points per region and
/// side, name tags, rulers, meridians), the mouth model, the twinkle markers and the waypoint flows.
/// The models face +z; the right side of the body is +x.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// The region order sets the material index, TitleColor, the tab order, and the per-region
    /// heights in BuildModel and Waypoints. All of these are five-entry arrays in this order.
    /// </summary>
    public static readonly string[] Regions = { "EX-HN", "EX-CA", "EX-B", "EX-UE", "EX-LE" };

    /// <summary>A point of the data set: region, number, name, right-side position, camera view and flags.</summary>
    public class Point
    {
        public string Region, Name;
        /// <summary>
        /// Spots is the number of extra markers. PointObject offsets the first three by +2.5 x,
        /// -2.5 x and -2.5 z.
        /// </summary>
        public int No, Spots;
        /// <summary>
        /// Position is the right-side point at height factor 1. View holds the camera Euler angles
        /// used for the right side.
        /// </summary>
        public Vector3 Position, View;
        public float Fov;
        public bool Lite, Middle, Mouth, OnlyJms;
        /// <summary>
        /// One ruler per entry. The first is placed 3 below the point, any later one 3 toward +x.
        /// </summary>
        public string[] Rulers = new string[0];
        /// <summary>
        /// There is no separator, so EX-HN number 3 gives "EX-HN3".
        /// </summary>
        public string Key => Region + No;
    }

    /// <summary>
    /// Numbers within a region are not consecutive. Each point object is named by its number, and
    /// this name is what combination paths look up.
    /// </summary>
    public static readonly Point[] Points =
    {
        new Point { Region = "EX-HN", No = 1, Name = "Sishencong", Position = new Vector3(0, 179.5f, 0), View = new Vector3(35, 180, 0), Fov = 12, Lite = true, Middle = true, Spots = 3 },
        new Point { Region = "EX-HN", No = 3, Name = "Yintang", Position = new Vector3(0, 163, 8.2f), View = new Vector3(0, 180, 0), Fov = 10, Lite = true, Middle = true, Rulers = new[] { "V", "H" } },
        new Point { Region = "EX-HN", No = 5, Name = "Taiyang", Position = new Vector3(8.2f, 163, 3), View = new Vector3(0, 235, 0), Fov = 12, Lite = true },
        new Point { Region = "EX-HN", No = 8, Name = "Shangyingxiang", Position = new Vector3(1.5f, 157, 8.2f), View = new Vector3(0, 180, 0), Fov = 8, Lite = true },
        new Point { Region = "EX-HN", No = 9, Name = "Neiyingxiang", Position = new Vector3(1.5f, 156.8f, 7.3f), View = new Vector3(0, 180, 0), Fov = 8 },
        new Point { Region = "EX-HN", No = 10, Name = "Juquan", Position = new Vector3(0, 153, 7.8f), View = new Vector3(0, 180, 0), Fov = 10, Middle = true, Mouth = true },
        new Point { Region = "EX-CA", No = 1, Name = "Zigong", Position = new Vector3(4, 95, 9.8f), View = new Vector3(0, 180, 0), Fov = 15, Lite = true, Rulers = new[] { "V" } },
        new Point { Region = "EX-B", No = 1, Name = "Dingchuan", Position = new Vector3(2.5f, 148, -9.8f), View = new Vector3(0, 0, 0), Fov = 15, Lite = true },
        new Point { Region = "EX-B", No = 2, Name = "Jiaji", Position = new Vector3(2, 125, -9.8f), View = new Vector3(0, 0, 0), Fov = 18 },
        new Point { Region = "EX-UE", No = 1, Name = "Zhoujian", Position = new Vector3(24, 112, -4.8f), View = new Vector3(0, 0, 0), Fov = 15, Lite = true },
        new Point { Region = "EX-UE", No = 2, Name = "Erbai", Position = new Vector3(24, 92, 4.8f), View = new Vector3(0, 180, 0), Fov = 15, OnlyJms = true },
        new Point { Region = "EX-LE", No = 4, Name = "Neixiyan", Position = new Vector3(6, 50, 6.8f), View = new Vector3(0, 180, 0), Fov = 15 },
        new Point { Region = "EX-LE", No = 5, Name = "Xiyan", Position = new Vector3(12, 50, 6.8f), View = new Vector3(0, 180, 0), Fov = 15, Lite = true },
    };

    /// <summary>Point colours by material aa..hh; the regions use aa..ee in their order.</summary>
    public static readonly Color[] DefaultColors =
    {
        new Color(1f, 0.3f, 0.3f), new Color(1f, 0.6f, 0.2f), new Color(0.9f, 0.85f, 0.2f), new Color(0.3f, 0.8f, 0.3f),
        new Color(0.3f, 0.5f, 1f), new Color(0.7f, 0.3f, 0.9f), new Color(0.2f, 0.8f, 0.8f), new Color(1f, 0.5f, 0.8f),
    };

    /// <summary>Everything a model holds that the UI wires to.</summary>
    class Model
    {
        public GameObject Root, Points, Tag, Meridian, Line, MainTag, KRLine;
        public Renderer SkinR, SkinL;
        /// <summary>
        /// Tags gains three entries per point object group, plus those added by BuildMouth. Rulers
        /// gains an entry for each regular ruler and each lite ruler.
        /// </summary>
        public List<GameObject> Tags = new List<GameObject>(), Rulers = new List<GameObject>();
    }

    static Model BuildModel(string name, float height, Material[] colors, string[] partsR, string[] partsL)
    {
        Model model = new Model();
        model.Root = Go(name);
        GameObject body = Go("Body", model.Root);
        // y and h are scaled by height, x, z, w and d are not. For Jessi the head centre is at 164
        // × 0.96 = 157.44 and its height is 28 × 0.96 = 26.88.
        Collider(body, "Head", 0, 164, 0, 14, 28, 14, height);
        Collider(body, "Torso", 0, 115, 0, 36, 70, 18, height);
        Collider(body, "ArmR", 24, 105, 0, 8, 70, 8, height);
        Collider(body, "ArmL", -24, 105, 0, 8, 70, 8, height);
        Collider(body, "LegR", 9, 40, 0, 12, 80, 12, height);
        Collider(body, "LegL", -9, 40, 0, 12, 80, 12, height);
        GameObject skinRoot = Go("Skin", model.Root);
        Color skinColor = new Color(1f, 0.85f, 0.75f);
        // Eye and chest materials are white. All others use the skin colour.
        model.SkinR = Draw(Go("SkinR", skinRoot, 8, 120 * height, 0), partsR.Select(n => Mat(n, n.Contains("Eye") || n.Contains("Chest") ? Color.white : skinColor)).ToArray());
        model.SkinL = Draw(Go("SkinL", skinRoot, -8, 120 * height, 0), partsL.Select(n => Mat(n, n.Contains("Eye") || n.Contains("Chest") ? Color.white : skinColor)).ToArray());

        model.Tag = Go("Tag", model.Root);
        Material tagMaterial = Mat("Tag", Color.white);
        // Only the Korean tag group is active at start.
        GameObject[] tagGroups = { Go("Kor", model.Tag), Go("Eng", model.Tag, active: false), Go("Chn", model.Tag, active: false) };
        GameObject rulerRoot = Go("Rulers", model.Root);
        Material rulerMaterial = Mat("Ruler", Color.gray);

        // James's points root gets the tag "Root" and any other model's gets "Root2".
        model.Points = Go("Extra Meridian", model.Root, tag: name == "James" ? "Root" : "Root2");
        foreach (string region in Regions)
        {
            GameObject regionRoot = Go(region, model.Points);
            GameObject right = Go("R", regionRoot), left = Go("L", regionRoot);
            // OnlyJms points are skipped on every model except James, so Jessi has no Erbai.
            foreach (Point p in Points.Where(p => p.Region == region && (name == "James" || !p.OnlyJms)))
            {
                // Only y is scaled. Yintang on Jessi sits at (0, 163 × 0.96 = 156.48, 8.2).
                Vector3 at = new Vector3(p.Position.x, p.Position.y * height, p.Position.z);
                GameObject[] tags = new GameObject[3];
                for (int t = 0; t < 3; t++)
                {
                    // Tags sit at (+2.5, +1.5, +1) from the right-side position and are named by
                    // Key. The right and left point objects share the same three tags.
                    tags[t] = Go(p.Key, tagGroups[t], at.x + 2.5f, at.y + 1.5f, at.z + 1, new[] { "TagKor", "TagEng", "TagChn" }[t]);
                    Draw(tags[t], tagMaterial);
                    model.Tags.Add(tags[t]);
                }
                // Both ruler sets are placed from the right-side position and shared by both
                // sides.
                GameObject[] rulers = p.Rulers.Select((r, i) => Ruler(rulerRoot, "Ruler_" + p.Key + "_" + r, at, i, rulerMaterial, model)).ToArray();
                GameObject[] liteRulers = p.Rulers.Select((r, i) => Ruler(rulerRoot, "LiteRuler_" + p.Key + "_" + r, at, i, rulerMaterial, model)).ToArray();
                // The region's index in Regions picks its colour material.
                Material color = colors[System.Array.IndexOf(Regions, region)];
                KyungHyulPointB r = PointObject(right, p, at, "R", color, tags, rulers, liteRulers);
                // A Middle point lies on the centre line, so it gets only the R object and no
                // Opposite.
                if (!p.Middle)
                {
                    // Mirroring across the body's centre negates x. Each side then records the
                    // other as Opposite.
                    KyungHyulPointB l = PointObject(left, p, new Vector3(-at.x, at.y, at.z), "L", color, tags, rulers, liteRulers);
                    r.Opposite = l.gameObject;
                    l.Opposite = r.gameObject;
                }
            }
        }

        model.Meridian = Go("MainMeridian", model.Root, 0, 120 * height, 9.5f);
        Draw(model.Meridian, Mat("Meridian", new Color(0.4f, 0.4f, 0.4f)));
        model.Line = Go("MainLine", model.Root, 0, 110 * height, 9.5f);
        Draw(model.Line, Mat("Line", new Color(0.5f, 0.5f, 0.5f)));
        model.MainTag = Go("MainTag", model.Root, 3, 112 * height, 9.5f);
        Draw(model.MainTag, Mat("MT_wh_01", new Color(0.2f, 0.2f, 0.2f)), Mat("MT_red_01", Color.red));
        model.MainTag.AddComponent<ColorCon>();
        model.KRLine = Go("KRLine", model.Root);
        // The same per-region heights as Waypoints, scaled by height the same way.
        float[] lineHeights = { 165, 100, 130, 100, 50 };
        for (int i = 0; i < Regions.Length; i++)
            Draw(Go(Regions[i], model.KRLine, -12, lineHeights[i] * height, 9.5f), Mat("KRLine_" + Regions[i], colors[i].color));
        return model;
    }

    static void Collider(GameObject parent, string name, float x, float y, float z, float w, float h, float d, float height)
    {
        GameObject part = Go(name, parent, x, y * height, z, "Body");
        part.AddComponent<BoxCollider>().size = new Vector3(w, h * height, d);
    }

    static GameObject Ruler(GameObject parent, string name, Vector3 at, int index, Material material, Model model)
    {
        // The last argument keeps every ruler inactive at creation.
        GameObject ruler = Go(name, parent, at.x + (index == 0 ? 0 : 3), at.y + (index == 0 ? -3 : 0), at.z + 0.5f, "Ruler", false);
        Draw(ruler, material);
        model.Rulers.Add(ruler);
        return ruler;
    }

    static KyungHyulPointB PointObject(GameObject side, Point p, Vector3 at, string dir, Material color, GameObject[] tags, GameObject[] rulers, GameObject[] liteRulers)
    {
        // Named by the point's number, so a point can be found by a path such as "EX-HN/R/5".
        GameObject go = Go(p.No.ToString(), side, at.x, at.y, at.z, "EXMP");
        go.AddComponent<SphereCollider>().radius = 0.8f;
        Draw(go, color);
        for (int s = 0; s < p.Spots; s++)
            Draw(Go((s + 1).ToString(), go, s == 2 ? 0 : (s == 0 ? 2.5f : -2.5f), -0.5f, s == 2 ? -2.5f : 0), color);
        KyungHyulPointB point = go.AddComponent<KyungHyulPointB>();
        point.position = at;
        // The left side mirrors the yaw as (360 - y) % 360. Taiyang's 235 becomes 125, 180 stays
        // 180, and 0 gives 360 % 360 = 0.
        point.eulerAngles = dir == "L" ? new Vector3(p.View.x, (360 - p.View.y) % 360, 0) : p.View;
        point.FOV = p.Fov;
        point.KRName = p.Region;
        point.MenuName = p.Region;
        point.No = p.No;
        point.Dir = dir;
        point.KyungHyulName = p.Name;
        point.Lite = p.Lite;
        point.OnlyJms = p.OnlyJms;
        point.MouthPoint = p.Mouth;
        point.TagObjKor = tags[0];
        point.TagObjEng = tags[1];
        point.TagObjChn = tags[2];
        point.ActiveRulers = rulers;
        point.LiteRulers = liteRulers;
        return point;
    }

    /// <summary>The mouth model, shown instead of the body for a mouth point.</summary>
    static GameObject BuildMouth(Material color, Model model)
    {
        GameObject mouth = Go("Mouth", active: false);
        // Mouth coordinates are fixed and not scaled by any height factor.
        Go("MouthBody", mouth, 0, 150, 0, "Body").AddComponent<BoxCollider>().size = new Vector3(20, 12, 10);
        Draw(Go("MouthR", mouth, 4, 150, 0), Mat("Mouth_Skin_R", new Color(0.9f, 0.5f, 0.5f)));
        Draw(Go("MouthL", mouth, -4, 150, 0), Mat("Mouth_Skin_L", new Color(0.9f, 0.5f, 0.5f)));
        GameObject tag = Go("Tag", mouth);
        Material tagMaterial = Mat("Tag", Color.white);
        string[] languages = { "Kor", "Eng", "Chn" };
        // Only the Korean group starts active.
        GameObject[] groups = languages.Select(l => Go(l, tag, active: l == "Kor")).ToArray();
        GameObject right = Go("R", Go("EX-HN", mouth));
        // In the table, only Juquan has Mouth set. It is placed once at (0, 150, 5.8) on R, and
        // its FOV is overridden to 8 instead of the table's 10.
        foreach (Point p in Points.Where(p => p.Mouth))
        {
            GameObject[] tags = new GameObject[3];
            for (int t = 0; t < 3; t++)
            {
                tags[t] = Go(p.Key, groups[t], 2.5f, 151.5f, 6.5f, "Tag" + languages[t]);
                Draw(tags[t], tagMaterial);
                model.Tags.Add(tags[t]);
            }
            // Mouth points get no regular or lite rulers.
            PointObject(right, p, new Vector3(0, 150, 5.8f), "R", color, tags, new GameObject[0], new GameObject[0]).FOV = 8;
        }
        return mouth;
    }

    /// <summary>
    /// Creates count markers named "0" to count-1, all sharing one material and each carrying
    /// Twinkle.
    /// </summary>
    static Transform Twinkles(GameObject parent, string name, int count, Material material)
    {
        GameObject root = Go(name, parent);
        for (int i = 0; i < count; i++)
        {
            GameObject twinkle = Go(i.ToString(), root);
            Draw(twinkle, material);
            twinkle.AddComponent<Twinkle>();
        }
        return root.transform;
    }

    /// <summary>Waypoints1 (James) or Waypoints2 (Jessi): per region two groups of one mover each, with paths of 11 points
    /// (a mover runs 0, 2, 4, 6, 8 and loops from 8 back to 2).</summary>
    static GameObject Waypoints(string name, GameObject paths, float height)
    {
        // The flow root is not placed under paths. Only the path point groups go there.
        GameObject root = Go(name);
        root.AddComponent<WayPointEnable>();
        Material trail = Mat("Trail", new Color(1f, 1f, 0.6f));
        float[] heights = { 165, 100, 130, 100, 50 };
        for (int r = 0; r < Regions.Length; r++)
        {
            GameObject region = Go(Regions[r], root);
            region.AddComponent<WaypointManage>();
            for (int g = 0; g < 2; g++)
            {
                GameObject path = Go(name + "_" + Regions[r] + "_" + (g + 1), paths);
                for (int i = 0; i < 11; i++)
                    Go(i.ToString(), path, (g == 0 ? 6 : -6), (heights[r] - i * 3) * height, 9.5f);
                // Each region gets Group1 and Group2, each with one Mover bound to its own path.
                GameObject mover = Go("Mover", Go("Group" + (g + 1), region));
                mover.AddComponent<TrailRenderer>().sharedMaterials = new[] { trail };
                // The trail starts disabled, and the mover speed is 0.25.
                mover.GetComponent<TrailRenderer>().enabled = false;
                WaypointMove move = mover.AddComponent<WaypointMove>();
                move.PathObj = path;
                move.speed = 0.25f;
            }
        }
        return root;
    }
}
