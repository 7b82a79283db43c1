/*
 * Immutable summary of a finished tap, copied from an ActiveGesture. A gesture that starts at 1.2
 * and ends at 1.5 gives a TapDuration of 0.3 and a TimeStamp of 1.5.
 */
using UnityEngine;
using UnityEngine.InputSystem;

namespace InputSamples.Gestures
{
    public struct TapInput
    {
        public readonly Vector2 PressPosition;
        public readonly Vector2 ReleasePosition;
        public readonly double TapDuration;
        public readonly float TapDrift;
        public readonly double TimeStamp;

        internal TapInput(ActiveGesture gesture)
        {
            PressPosition = gesture.StartPosition;
            ReleasePosition = gesture.EndPosition;
            TapDuration = gesture.EndTime - gesture.StartTime;
            TapDrift = gesture.TravelDistance;
            TimeStamp = gesture.EndTime;
        }
    }
}
