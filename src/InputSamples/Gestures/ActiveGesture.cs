using UnityEngine;

namespace InputSamples.Gestures
{
    /// <summary>
    /// A gesture being tracked: it begins at a position and a time, and each later point moves its
    /// end and adds the distance moved to TravelDistance.
    /// </summary>
    public sealed class ActiveGesture
    {
        public Vector2 StartPosition { get; }
        public double StartTime { get; }
        public Vector2 EndPosition { get; private set; }
        public double EndTime { get; private set; }
        public float TravelDistance { get; private set; }

        public ActiveGesture(Vector2 position, double time)
        {
            StartPosition = EndPosition = position;
            StartTime = EndTime = time;
        }

        public void SubmitPoint(Vector2 position, double time)
        {
            TravelDistance += Vector2.Distance(EndPosition, position);
            EndPosition = position;
            EndTime = time;
        }
    }
}
