/*
 * Keeps the player's score and its labels, and ends the game when the player falls below y = -9 or
 * moves beyond x = ±5.5 during play. Points are added only while GameControl reports play, and
 * each gain refreshes both labels and asks GameControl whether the level is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game.FX;

namespace Game
{
    public class PlayerBehavior : MonoBehaviour
    {
        // Public parameters
        public Text scoreCounter;
        public Text bestScoreCounter;

        [HideInInspector]
        public int score = 0;

        public FusedObject selfFuse;
        public FusedParticle particlePart;

        // Use this for initialization
        void Start()
        {
            updateScore();
        }

        public void SetFirstPosition(float fX, float fY)
        {
            this.gameObject.transform.position = new Vector3(
                fX,
                fY,
                this.gameObject.transform.position.z);
        }

        public void updateScore()
        {
            scoreCounter.text = score.ToString();
            // The best score comes from saved data, not from score, so this label changes only
            // when that saved value changes.
            bestScoreCounter.text = Data.SavedData.Instance.bestScore.ToString();
        }

        public void increaseScore(int _amount)
        {
            if (GameControl.isPlaying())
            {
                score += _amount;
                updateScore();
                GameControl.checkForGameClear(score);
            }
        }

        public void processDeath()
        {
            DOTween.Play(this.gameObject, "death_anim");

            if (particlePart != null)
            {
                // The particles are re-parented first so that destroying the player does not
                // destroy them too, and they can run out their own fuse time.
                particlePart.transform.SetParent(this.transform.parent);

                particlePart.destroyIn(particlePart.fuseTime);
            }

            selfFuse.destroyIn(selfFuse.fuseTime);
        }

        void FixedUpdate()
        {
            if (GameControl.isPlaying())
            {
                if (this.transform.position.y < -9.0f)
                {
                    GameControl.gameOver(this,false);
                }
                else if (Mathf.Abs(this.transform.position.x) > 5.5f)
                {
                    GameControl.gameOver(this, false);
                }
            }
        }
    }
}
