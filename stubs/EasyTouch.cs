// Stand-in for the EasyTouch asset (HedgehogTeam.EasyTouch): the current gesture, as the host sets
// it from its touch commands.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch
    {
        public enum EvtType { None, On_TouchStart, On_TouchDown, On_TouchUp }

        /// <summary>The touch of this frame, or null when the screen is not touched.</summary>
        public static Gesture current;
    }

    public class Gesture
    {
        public EasyTouch.EvtType type;
        public Vector2 deltaPosition;
    }
}
