// Stand-in for NGUI's UILabel (own code, not NGUI's): a text widget measured with a plain font metric
// (half an em for Latin and most characters, a full em for Hangul, CJK and full-width forms, plus
// floatSpacingX each); ResizeFreely sizes to the text, ResizeHeight wraps within a fixed width.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Overflow { ResizeFreely, ResizeHeight }
    public enum Effect { None }

    public Effect effectStyle = Effect.None;
    public FontStyle fontStyle = FontStyle.Normal;
    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 20;
    [SerializeField] Overflow mOverflow = Overflow.ResizeFreely;
    [SerializeField] float mSpacingX;

    public UILabel() { Measure(); }

    public string text { get { return mText; } set { mText = value ?? ""; Measure(); } }
    public int fontSize { get { return mFontSize; } set { mFontSize = value; Measure(); } }
    public Overflow overflowMethod { get { return mOverflow; } set { mOverflow = value; Measure(); } }
    public float floatSpacingX { get { return mSpacingX; } set { mSpacingX = value; Measure(); } }

    public override int width { get { return mWidth; } set { mWidth = value; Measure(); } }
    public override int height
    {
        get { return mHeight; }
        set { if (mOverflow != Overflow.ResizeHeight) { mHeight = value; Measure(); } }
    }

    float Advance(char c)
    {
        bool full = (c >= 0x1100 && c <= 0x11FF) || (c >= 0x3130 && c <= 0x318F) || (c >= 0xAC00 && c <= 0xD7A3)
            || (c >= 0x3000 && c <= 0x303F) || (c >= 0x3400 && c <= 0x4DBF) || (c >= 0x4E00 && c <= 0x9FFF)
            || (c >= 0xFF00 && c <= 0xFFEF);
        return mFontSize * (full ? 1f : 0.5f) + mSpacingX;
    }

    float LineWidth(string s)
    {
        float w = 0;
        foreach (char c in s) w += Advance(c);
        return w;
    }

    // Lines the text takes when wrapped within maxWidth: at spaces where the next word fits, else between characters.
    int WrappedLines(string[] paragraphs, float maxWidth)
    {
        int lines = 0;
        foreach (string para in paragraphs)
        {
            lines++;
            float x = 0;
            bool empty = true;
            foreach (string word in para.Split(' '))
            {
                float ww = LineWidth(word), sp = Advance(' ');
                if (!empty && x + sp + ww <= maxWidth) { x += sp + ww; continue; }
                if (!empty) { lines++; x = 0; empty = true; }
                foreach (char c in word)
                {
                    float a = Advance(c);
                    if (!empty && x + a > maxWidth) { lines++; x = 0; }
                    x += a;
                    empty = false;
                }
                empty = false;
            }
        }
        return lines;
    }

    void Measure()
    {
        string[] paragraphs = mText.Replace("\r", "").Split('\n');
        if (mOverflow == Overflow.ResizeFreely)
        {
            float widest = 0;
            foreach (string line in paragraphs) widest = Mathf.Max(widest, LineWidth(line));
            mWidth = (int)System.Math.Ceiling(widest - 0.001f);
            mHeight = paragraphs.Length * mFontSize;
        }
        else if (mOverflow == Overflow.ResizeHeight)
            mHeight = WrappedLines(paragraphs, mWidth) * mFontSize;
    }
}
