// Stand-in for EasyTouch 5 (HedgehogTeam.EasyTouch): the static touch events src/ subscribes to.
// Nothing reads a screen here: the host raises each event with a Raise* method and a Gesture
// saying what the finger is over. Host.Resetting drops all subscribers.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public static class EasyTouch
    {
        public delegate void SimpleTapHandler(Gesture gesture);
        public delegate void LongTapHandler(Gesture gesture);
        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);

        /// <summary>A short tap.</summary>
        public static event SimpleTapHandler On_SimpleTap;
        /// <summary>A press held past the long-tap time.</summary>
        public static event LongTapHandler On_LongTap;
        /// <summary>A finger touches the screen.</summary>
        public static event TouchStartHandler On_TouchStart;
        /// <summary>Each frame a finger stays on the screen (dragging included).</summary>
        public static event TouchDownHandler On_TouchDown;
        /// <summary>A finger leaves the screen.</summary>
        public static event TouchUpHandler On_TouchUp;

        static EasyTouch()
        {
            Host.Resetting += () =>
            {
                On_SimpleTap = null;
                On_LongTap = null;
                On_TouchStart = null;
                On_TouchDown = null;
                On_TouchUp = null;
            };
        }

        // ---- for the host ----
        public static void RaiseSimpleTap(Gesture GESTURE)
        {
            SimpleTapHandler h = On_SimpleTap;
            if (h != null) { h(GESTURE); }
        }

        public static void RaiseLongTap(Gesture GESTURE)
        {
            LongTapHandler h = On_LongTap;
            if (h != null) { h(GESTURE); }
        }

        public static void RaiseTouchStart(Gesture GESTURE)
        {
            TouchStartHandler h = On_TouchStart;
            if (h != null) { h(GESTURE); }
        }

        public static void RaiseTouchDown(Gesture GESTURE)
        {
            TouchDownHandler h = On_TouchDown;
            if (h != null) { h(GESTURE); }
        }

        public static void RaiseTouchUp(Gesture GESTURE)
        {
            TouchUpHandler h = On_TouchUp;
            if (h != null) { h(GESTURE); }
        }
    }
}
