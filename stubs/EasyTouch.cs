// Stand-in for EasyTouch (HedgehogTeam.EasyTouch): its static touch events, and the calls the host
// makes to raise them as the touch screen would.
using System;
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public Vector2 startPosition;
    }

    public static class EasyTouch
    {
        public static event Action<Gesture> On_TouchStart, On_TouchDown, On_TouchUp;
        public static event Action<Gesture> On_DragStart, On_Drag, On_DragEnd;
        public static event Action<Gesture> On_SwipeStart, On_Swipe, On_SwipeEnd;

        public static void RaiseTouchStart(Gesture _g) => On_TouchStart?.Invoke(_g);
        public static void RaiseTouchDown(Gesture _g) => On_TouchDown?.Invoke(_g);
        public static void RaiseTouchUp(Gesture _g) => On_TouchUp?.Invoke(_g);
    }
}
