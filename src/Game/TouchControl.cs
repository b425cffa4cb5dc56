/*
 * Connects EasyTouch's global gesture events to the game. A touch start, and every frame a finger
 * stays down, sends the touch's world position to GameControl.onTouchInput. Until the tutorial has
 * been seen, the same events also notify TutorialControl. Handlers are attached in Awake and
 * detached in OnDestroy.
 */
using UnityEngine;
using HedgehogTeam.EasyTouch;
using Tutorial;

namespace Game
{
    public class TouchControl : MonoBehaviour
    {
        public Camera screenCamera;
        public GameControl gameControl;
        public TutorialControl tutorialControl;

        private Vector3 _centerScreenPoint;

        // Use this for initialization
        void Awake()
        {
            addTouchEvents();

            // This is the screen position of the world origin, used as the base to which
            // toWorldVector adds screen-space offsets.
            _centerScreenPoint = screenCamera.WorldToScreenPoint(new Vector3(0.0f, 0.0f, 0.0f));
        }

        void Start()
        {
            if (Data.SavedData.Instance.seenTutorial)
            {
                // Dropping the reference makes the null checks in the touch handlers skip every
                // tutorial call.
                tutorialControl = null;
            }
        }

        private void addTouchEvents()
        {
            // Register touch events
            EasyTouch.On_TouchStart += onTouchStart;
            EasyTouch.On_TouchDown += onTouchSustain;
            EasyTouch.On_TouchUp += onTouchEnd;
            EasyTouch.On_DragStart += onSwipeStart;
            EasyTouch.On_Drag += onSwipeSustain;
            EasyTouch.On_DragEnd += onSwipeEnd;
            EasyTouch.On_SwipeStart += onSwipeStart;
            EasyTouch.On_Swipe += onSwipeSustain;
            EasyTouch.On_SwipeEnd += onSwipeEnd;
        }

        private void removeTouchEvents()
        {
            EasyTouch.On_TouchStart -= onTouchStart;
            EasyTouch.On_TouchDown -= onTouchSustain;
            EasyTouch.On_TouchUp -= onTouchEnd;
            EasyTouch.On_DragStart -= onSwipeStart;
            EasyTouch.On_Drag -= onSwipeSustain;
            EasyTouch.On_DragEnd -= onSwipeEnd;
            EasyTouch.On_SwipeStart -= onSwipeStart;
            EasyTouch.On_Swipe -= onSwipeSustain;
            EasyTouch.On_SwipeEnd -= onSwipeEnd;
        }

        /// <summary>
        /// EasyTouch events are static, so without removal they would keep calling this destroyed
        /// component's handlers.
        /// </summary>
        void OnDestroy()
        {
            removeTouchEvents();
        }

        private void onTouchStart(Gesture g)
        {
            gameControl.onTouchInput(toWorldPoint(g.position));

            if (this.tutorialControl != null)
            {
                this.tutorialControl.onTouchStart(g.position);
            }
        }

        private void onTouchSustain(Gesture g)
        {
            gameControl.onTouchInput(toWorldPoint(g.position));

            if (this.tutorialControl != null)
            {
                this.tutorialControl.onTouchSustained();
            }
        }

        private void onTouchEnd(Gesture g)
        {
        }

        private void onSwipeStart(Gesture g)
        {
            Vector3 _vector = toWorldVector(new Vector3(g.position.x - g.startPosition.x,
                                                        g.position.y - g.startPosition.y, 0.0f));
        }

        private void onSwipeSustain(Gesture g)
        {
            Vector3 _vector = toWorldVector(new Vector3(g.position.x - g.startPosition.x,
                                                        g.position.y - g.startPosition.y, 0.0f));
        }

        private void onSwipeEnd(Gesture g)
        {
            Vector3 _vector = toWorldVector(new Vector3(g.position.x - g.startPosition.x,
                                                        g.position.y - g.startPosition.y, 0.0f));
        }

        /// <summary>
        /// Shifts the origin's screen point by a screen-space offset and maps the result back to
        /// the world; e.g. an offset of (100, 0) pixels gives the world point 100 pixels right of
        /// the origin, at the origin's depth.
        /// </summary>
        private Vector3 toWorldVector(Vector3 _screenVector)
        {
            return screenCamera.ScreenToWorldPoint(_centerScreenPoint + _screenVector);
        }

        private Vector3 toWorldPoint(Vector2 _screenPoint)
        {
            // Using the camera's -z as depth gives the distance to the z = 0 plane for a camera on
            // the negative z axis facing +z; e.g. a camera at z = -10 maps touches onto z = 0.
            return screenCamera.ScreenToWorldPoint(new Vector3(_screenPoint.x, _screenPoint.y, -screenCamera.transform.position.z));
        }
    }
}
