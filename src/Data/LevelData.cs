/*
 * Inspector values a level prefab carries for setting up the pillars, paddle and ball.
 */
using UnityEngine;

namespace Data
{
    public class LevelData : MonoBehaviour
    {
        public float maxWaterHeight = 4.0f;
        public float minWaterHeight = -5.0f;

        /// <summary>
        /// A value of 0 makes the right pillar reuse the matching left value.
        /// </summary>
        public float maxWaterHeight_R = 0.0f;
        public float minWaterHeight_R = 0.0f;

        public float ballStartX = 0.0f;

        public int paddlIdx = 0;
    }
}
