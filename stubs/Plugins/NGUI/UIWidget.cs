// Stand-in for NGUI's UIWidget and UISprite (own code, not NGUI's): a coloured rect with an integer
// size; a sprite adds the name of the sprite it shows.
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public virtual int width { get { return mWidth; } set { mWidth = value; } }
    public virtual int height { get { return mHeight; } set { mHeight = value; } }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}
