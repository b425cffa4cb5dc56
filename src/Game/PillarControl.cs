/*
 * Moves a pillar's rigidbody up or down each physics step between an upper and a lower limit, both
 * of which sway on a sine wave. A caller must run onFixedUpdate once per fixed step. Calling
 * onTouchInput switches the pillar to its touch direction for touchFadeoutDuration steps, and
 * after that it returns to its rest direction. invertControl swaps both directions and the
 * starting edge that setFirstPosition picks.
 */
using UnityEngine;
using DG.Tweening;

namespace Game
{
    public class PillarControl : MonoBehaviour
    {
        public Transform pillarObject;
        public Rigidbody2D pillarRigidbody;

        public Vector2 upperVelocity = new Vector2(0.0f, 5.0f);
        public Vector2 lowerVelocity = new Vector2(0.0f, -5.0f);
        /// <summary>
        /// Counted in calls to onFixedUpdate, not in seconds: with 2, one touch holds the touch
        /// direction for two steps.
        /// </summary>
        public int touchFadeoutDuration = 2;

        public float upperPillarLimit = 4.0f;
        public float lowerPillarLimit = -4.0f;
        public float pillarMaxFluctuation = 0.2f;
        public float fluctuationPeriod = 2.0f;

        public bool invertControl;

        public float fluctuationTimeOffset = 0.0f;
        public float fluctuationValue = 0.0f;

        private bool _isTouching = false;
        private int _touchSustain = 0;
        private float _currentPillarFluctuation = 0.0f;

        // Use this for initialization
        void Start()
        {
            // Starting the sine phase at fluctuationTimeOffset lets pillars with different offsets
            // sway out of step with each other.
            fluctuationValue = fluctuationTimeOffset;
        }

        /**
        * Input events from touch screen
        */
        public void onTouchInput()
        {
            _isTouching = true;
            _touchSustain = touchFadeoutDuration;
        }

        public void setRevers()
        {
            invertControl = Global.GLOBAL.bRevers;
        }

        /// <summary>
        /// Places the pillar at its rest edge, which is the top without invertControl and the
        /// bottom with it, matching where it drifts when untouched.
        /// </summary>
        public void setFirstPosition()
        {
            float _y = 0f;
            if (!invertControl)
            {
                _y = getMaxPillarLimit();
            }
            else
            {
                _y = getMinPillarLimit();
            }

            Vector2 position = new Vector2(pillarRigidbody.position.x, _y);
            pillarRigidbody.position = position;
            pillarRigidbody.velocity = Vector2.zero;
        }

        private void setFluctuation()
        {
            fluctuationValue += Time.fixedDeltaTime;
            // Gives one full swing every fluctuationPeriod seconds; e.g. fluctuationValue 0.5 with
            // period 2 gives sin(π/2) × 0.2 = 0.2, which raises the upper limit to 4.2.
            _currentPillarFluctuation = Mathf.Sin(fluctuationValue * Mathf.PI * 2.0f / fluctuationPeriod) * pillarMaxFluctuation;
        }

        private float getMaxPillarLimit()
        {
            return upperPillarLimit + _currentPillarFluctuation;
        }

        private float getMinPillarLimit()
        {
            return lowerPillarLimit + _currentPillarFluctuation;
        }

        public void onFixedUpdate()
        {
            // The sway is updated first so that both limit checks below use this step's offset.
            setFluctuation();

            if (_isTouching)
            {
                pillarRigidbody.velocity = invertControl ? upperVelocity : lowerVelocity;
            }
            else
            {
                pillarRigidbody.velocity = invertControl ? lowerVelocity : upperVelocity;
            }


            // Only a pillar at or past a limit that is still moving outward is stopped; one moving
            // back inside keeps its velocity.
            if (pillarRigidbody.position.y <= getMinPillarLimit() && pillarRigidbody.velocity.y < 0 ||
                pillarRigidbody.position.y >= getMaxPillarLimit() && pillarRigidbody.velocity.y > 0)
            {
                float _y = Mathf.Clamp(pillarRigidbody.position.y, getMinPillarLimit(), getMaxPillarLimit());
                Vector2 position = new Vector2(pillarRigidbody.position.x, _y);
                pillarRigidbody.position = position;
                pillarRigidbody.velocity = Vector2.zero;
            }

            // The count drops after the velocity is chosen, so the step that received the touch
            // counts as one of the sustained steps.
            _touchSustain = _touchSustain - 1;
            if (_touchSustain <= 0)
            {
                _isTouching = false;
            }
        }

    }
}
