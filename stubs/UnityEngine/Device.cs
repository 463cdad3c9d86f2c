// Stand-in for Unity's device input and immediate-mode GUI (UnityEngine): touches, screen presses
// for GUI.Button and the handheld's vibration, fed by the start. Not Unity's code; the vibrator is
// the console.
using System;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static Touch[] touches { get; internal set; } = new Touch[0];

        public static int touchCount => touches.Length;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
    }

    public static class GUI
    {
        /// <summary>The screen point pressed in this frame, if any.</summary>
        internal static Vector2? press;

        /// <summary>True when this frame's press falls inside the button.</summary>
        public static bool Button(Rect position, string text) => press is Vector2 point && position.Contains(point);
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibrator] vibrates");
    }
}
