// Stand-in for NGUI's UIPanel (own code, not NGUI's): a clipping area whose size the scene sets;
// Refresh re-applies its anchor at once.
public class UIPanel : UIRect
{
    public float width, height;

    public void Refresh() { UpdateAnchor(); }
}
