using UnityEngine;
using Data;
using Game;

namespace Tutorial
{
    /// <summary>
    /// The first game's tutorial: shows the guide and slows the first obstacles until the
    /// tutorial has been seen.
    /// </summary>
    public class TutorialControl : MonoBehaviour
    {
        public GameObject guide;
        public ObstacleGenerator obstacleGenerator;

        void Start()
        {
            if (!SavedData.Instance.seenTutorial)
            {
                guide.SetActive(true);
                obstacleGenerator.setAsTutorialMode();
            }
            else
            {
                guide.SetActive(false);
            }
        }

        public void onTouchStart(Vector2 _screenPos)
        {
            guide.SetActive(false);
        }

        /// <summary>
        /// A held touch marks the tutorial seen; the save at the game's end writes it.
        /// </summary>
        public void onTouchSustained()
        {
            SavedData.Instance.seenTutorial = true;
        }
    }
}
