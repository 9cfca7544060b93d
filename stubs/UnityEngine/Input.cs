// Stand-in for the Unity engine's Input, Screen and Time (own code, not Unity's): values the host
// sets between frames; button/key "down"/"up" states last for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds the input, screen and time values that the host sets between frames. BeginFrame turns
    /// the held mouse buttons, and the keys pressed since the last frame, into down and up states
    /// that last one frame, and EndFrame clears them.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Escape = 27
    }

    public static class Input
    {
        static bool[] held = new bool[3], wasHeld = new bool[3], down = new bool[3], up = new bool[3];
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get; set; }
        public static bool GetMouseButton(int button) { return Ok(button) && held[button]; }
        public static bool GetMouseButtonDown(int button) { return Ok(button) && down[button]; }
        public static bool GetMouseButtonUp(int button) { return Ok(button) && up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // Host side.
        public static void SetMouseButton(int button, bool isHeld) { if (Ok(button)) held[button] = isHeld; }
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        static bool Ok(int b) { return b >= 0 && b < 3; }

        internal static void BeginFrame()
        {
            for (int b = 0; b < 3; b++)
            {
                down[b] = held[b] && !wasHeld[b];
                up[b] = !held[b] && wasHeld[b];
                wasHeld[b] = held[b];
            }
            keysDown = pressed;
            pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame()
        {
            for (int b = 0; b < 3; b++) down[b] = up[b] = false;
            keysDown = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            held = new bool[3]; wasHeld = new bool[3]; down = new bool[3]; up = new bool[3];
            pressed = new HashSet<KeyCode>(); keysDown = new HashSet<KeyCode>();
            mousePosition = Vector3.zero;
            touchCount = 0;
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static int w = 720, h = 1280;
        public static int width { get { return w; } }
        public static int height { get { return h; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
        public static Resolution currentResolution { get { return new Resolution { width = w, height = h }; } }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // The new size applies at once and the fullscreen flag is ignored, while Unity applies
            // a resolution change when the current frame ends.
            if (width > 0 && height > 0) { w = width; h = height; }
        }
        internal static void Reset() { w = 720; h = 1280; orientation = ScreenOrientation.Portrait; }
    }

    public static class Time
    {
        public static float time { get { return (float)Host.now; } }
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        internal static void Reset() { deltaTime = 0; fixedDeltaTime = 0.02f; frameCount = 0; }
    }
}
