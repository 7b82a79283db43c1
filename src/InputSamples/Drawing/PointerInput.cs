using UnityEngine;

namespace InputSamples.Drawing
{
    /// <summary>
    /// One reading of a pointer. A null value was not reported by the device.
    /// </summary>
    public struct PointerInput
    {
        public bool Contact;
        public int InputId;
        public Vector2 Position;
        public Vector2? Tilt;
        public float? Pressure;
        public Vector2? Radius;
        public float? Twist;
    }
}
