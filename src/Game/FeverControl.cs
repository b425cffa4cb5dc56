/*
 * Tracks a fever value that grows by feverIncrement times a multiplier and drains by
 * feverDecrement on each onFixedUpdate call, never going below zero.
 */
using UnityEngine;

namespace Game
{
    public class FeverControl : MonoBehaviour
    {
        private int _currentFever;
        public int feverLevelOne = 1000;
        public int feverLevelTwo = 2000;
        public int feverLevelThree = 3000;
        public int feverDecrement = 2;
        public int feverIncrement = 150;

        public void onFixedUpdate()
        {
            _currentFever -= feverDecrement;
            if (_currentFever < 0)
            {
                _currentFever = 0;
            }
        }

        public void increaseFever(int _multiplier)
        {
            // Example: multiplier 2 adds 300 with the default increment; there is no upper cap.
            _currentFever += (_multiplier * feverIncrement);
        }
    }
}
