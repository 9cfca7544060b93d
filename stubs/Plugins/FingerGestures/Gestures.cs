// Stand-in for FingerGestures' gesture events (own code, not FingerGestures'): the data a recognizer hands
// to OnTap / OnDrag / OnTwoFingerDrag / OnRightClickDrag / OnPinch; the host fills it in.
using UnityEngine;

public class TapGesture
{
    public GameObject Selection { get; set; }
    public Vector2 Position { get; set; }
}

public class DragGesture
{
    public Vector2 DeltaMove { get; set; }
    public Vector2 Position { get; set; }
}

public class PinchGesture
{
    public float Delta { get; set; }
    public Vector2 Position { get; set; }
}
