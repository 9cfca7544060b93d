// Stand-in for Vectrosity's VectorLine (own code, not Vectrosity's): a screen-space line over the
// caller's point array with its own segment colours; Draw records the segments between minDrawIndex
// and maxDrawIndex, which the host's screen prints through Lines and DrawnSegments.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
    public enum LineType { Continuous }
    public enum Joins { Weld }

    public class VectorLine
    {
        static List<VectorLine> lines = new List<VectorLine>();
        static Camera drawCamera;

        public int minDrawIndex, maxDrawIndex;
        Vector2[] points;
        List<Color> colors;
        SortedDictionary<int, Vector2[]> drawn = new SortedDictionary<int, Vector2[]>();

        public VectorLine(string name, Vector2[] points, Color[] colors, Material material, float width, LineType type, Joins joins)
        {
            this.points = points;
            this.colors = new List<Color>(colors ?? new Color[0]);
            maxDrawIndex = points.Length - 1;
            lines.Add(this);
        }

        public static IReadOnlyList<VectorLine> Lines { get { return lines; } }

        public IEnumerable<(Vector2 from, Vector2 to, Color color)> DrawnSegments
        {
            get
            {
                foreach (KeyValuePair<int, Vector2[]> s in drawn)
                    yield return (s.Value[0], s.Value[1], s.Key < colors.Count ? colors[s.Key] : Color.white);
            }
        }

        public void Draw()
        {
            if (drawCamera == null) SetCamera();
            int last = Mathf.Min(maxDrawIndex, points.Length - 1);
            for (int i = Mathf.Max(minDrawIndex, 0); i < last; i++)
                drawn[i] = new Vector2[] { points[i], points[i + 1] };
        }

        public void SetColor(Color c, int index) { colors[index] = c; }

        public static void SetCamera() { drawCamera = Camera.main; }

        public static void Destroy(ref VectorLine line)
        {
            if (line != null) lines.Remove(line);
            line = null;
        }
    }
}
