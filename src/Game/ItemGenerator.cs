/*
 * Spawns random item prefabs at a random x and height 9 on a countdown. The countdown drains by
 * fixed delta times a multiplier that grows while a game is playing, so spawns speed up. On
 * reaching zero it restarts at a random delay between the min and max and spawns one item.
 */
using UnityEngine;

namespace Game
{
    public class ItemGenerator : MonoBehaviour
    {

        public GameObject[] itemsToGenerate;

        public float minDelayToGenerate = 0.2f;
        public float maxDelayToGenerate = 0.5f;
        public float generationIncrementFactor = 0.03f;

        public float minSpawnX = -4.0f;
        public float maxSpawnX = 4.0f;

        private float _generationDelay = 1.0f;
        private float _timeMultiplier = 1.0f;

        void FixedUpdate()
        {
            // The countdown keeps running after the game ends, at the last multiplier, so spawning
            // continues.
            _generationDelay -= Time.fixedDeltaTime * _timeMultiplier;

            if (GameControl.isPlaying())
            {
                _timeMultiplier += (generationIncrementFactor * Time.fixedDeltaTime);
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
                // The integer Random.Range excludes its upper bound, so every index is valid.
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
                Instantiate(chosenObject, pos, Quaternion.identity);
            }
        }
    }
}
