/*
 * Spawns randomly chosen obstacle prefabs above the play area on a countdown that shortens over
 * time. The countdown drains by fixed delta times a multiplier that grows only while a game is
 * playing; when it reaches zero it resets to a random delay and spawns. setAsTutorialMode slows
 * the first five countdowns and places the first three spawns in fixed lanes, each one highlighted
 * and slowed.
 */
using UnityEngine;

namespace Game
{
    public class ObstacleGenerator : MonoBehaviour
    {

        public GameObject[] itemsToGenerate;

        public float minDelayToGenerate = 0.2f;
        public float maxDelayToGenerate = 0.5f;
        public float difficultyIncrementFactor = 0.03f;

        public float minSpawnX = -4.0f;
        public float maxSpawnX = 4.0f;

        public GameObject highlightObject;

        /// <summary>
        /// The first spawn comes after 2 seconds at multiplier 1, or after about 5 seconds in
        /// tutorial mode.
        /// </summary>
        private float _generationDelay = 2.0f;
        private float _timeMultiplier = 1.0f;

        private int _spawnedAmount;
        private bool _isTutorialMode = false;

        void FixedUpdate()
        {
            if (_isTutorialMode && _spawnedAmount < 5)
            {
                _generationDelay -= Time.fixedDeltaTime * _timeMultiplier * 0.4f;
            }
            else
            {
                _generationDelay -= Time.fixedDeltaTime * _timeMultiplier;
            }

            if (GameControl.isPlaying())
            {
                // Example: factor 0.03 raises the multiplier by 0.03 per second of play, so after
                // 100 seconds countdowns run 4 times as fast.
                _timeMultiplier += (difficultyIncrementFactor * Time.fixedDeltaTime);
            }

            if (_generationDelay <= 0.0f)
            {
                _generationDelay = Random.Range(minDelayToGenerate, maxDelayToGenerate);
                generateItem();
            }
        }

        private GameObject selectItem()
        {
            if (itemsToGenerate.Length > 0)
            {
                return itemsToGenerate[Random.Range(0, itemsToGenerate.Length)];
            }
            return null;
        }

        private void generateItem()
        {
            GameObject chosenObject = selectItem();
            if (chosenObject != null)
            {
                Vector3 pos = Vector3.zero;
                pos.x = Random.Range(minSpawnX, maxSpawnX);
                pos.y = 9.0f;

                if(_isTutorialMode && _spawnedAmount < 3)
                {
                    // The lanes for spawns 0, 1 and 2 are x = -2.5, 0 and 2.5.
                    pos.x = 2.5f * (_spawnedAmount - 1);
                }

                GameObject go = Instantiate(chosenObject, pos, Quaternion.identity);

                if (_isTutorialMode && _spawnedAmount < 3)
                {
                    // The highlight is parented to the obstacle, so it moves with it and is
                    // destroyed with it.
                    Instantiate(highlightObject, go.transform);
                    ItemMovement move = go.GetComponent<ItemMovement>();
                    if (move != null)
                    {
                        // The speeds are divided before ItemMovement's Start reads them, so these
                        // obstacles fall at a third of the usual speed.
                        move.minSpeed = move.minSpeed / 3.0f;
                        move.maxSpeed = move.maxSpeed / 3.0f;
                    }
                }


                _spawnedAmount++;
            }
        }

        public void setAsTutorialMode()
        {
            _isTutorialMode = true;
        }

    }
}
