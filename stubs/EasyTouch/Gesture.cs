// Stand-in for EasyTouch 5's Gesture (HedgehogTeam.EasyTouch): what a touch event tells its
// subscribers. The host fills it in before raising an event.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        /// <summary>The UI object under the finger, or null.</summary>
        public GameObject pickedUIElement;
        /// <summary>Where the finger is, in world coordinates.</summary>
        public Vector2 position;

        public bool IsOverUIElement()
        {
            return pickedUIElement != null;
        }
    }
}
