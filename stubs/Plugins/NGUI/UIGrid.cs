// Stand-in for NGUI's UIGrid (own code, not NGUI's): Reposition lays the active children out in cells,
// in child order, in a row (Horizontal) or a column (Vertical), wrapping every maxPerLine.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;
    public bool keepWithinPanel;

    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform c = transform.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            int along = maxPerLine > 0 ? n % maxPerLine : n, across = maxPerLine > 0 ? n / maxPerLine : 0;
            n++;
            float z = c.localPosition.z;
            c.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(along * cellWidth, -across * cellHeight, z)
                : new Vector3(across * cellWidth, -along * cellHeight, z);
        }
    }
}
