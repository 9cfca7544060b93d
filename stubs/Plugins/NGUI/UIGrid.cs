// Stand-in for NGUI's UIGrid (own code, not NGUI's): Reposition lays the active children out in a
// column of cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool keepWithinPanel;

    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform c = transform.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            c.localPosition = new Vector3(0, -n++ * cellHeight, c.localPosition.z);
        }
    }
}
