/*
 * A hazard that ends the game when the player enters its trigger, then removes itself along with
 * its effects. Like items, obstacles with idx above zero stay faded and non-simulated until
 * GameControl's point count reaches idx; idx 0 obstacles are never changed by SetActivation.
 */
using UnityEngine;
using Game.FX;
using ELNOVO.Manager;

namespace Game
{
    public class ObstacleBehavior : MonoBehaviour
    {
        public int idx = 0;
        public FusedParticle particlePart;
        public GameObject destroyFX;

        public float scaleMin = 0.7f;
        public float scaleMax = 1.3f;

        public Rigidbody2D rigid;
        public SpriteRenderer spr;

        void Start()
        {
            transform.localScale = Vector3.one * Random.Range(scaleMin, scaleMax);

            SetActivation(0);
        }

        public void SetActivation(int _iCnt)
        {
            if (idx == 0) return;

            // Black, fully opaque when live and half-transparent when locked; a locked obstacle is
            // not simulated, so it cannot end the game.
            if (idx <= _iCnt)
            {
                spr.color = new Color(0, 0, 0, 1);
                rigid.simulated = true;
            }
            else
            {
                spr.color = new Color(0, 0, 0, 0.5f);
                rigid.simulated = false;
            }
        }

        void OnTriggerEnter2D(Collider2D _other)
        {
            if (GameControl.isPlaying())
            {
                PlayerBehavior player = _other.gameObject.GetComponent<PlayerBehavior>();
                if (player != null)
                {
                    // gameOver runs before the obstacle is destroyed; its own _isPlaying check
                    // makes any later hit do nothing.
                    GameControl.gameOver(player, true);
                    destroySelf();
                }
            }
        }

        private void destroySelf()
        {
            if (particlePart != null)
            {
                // The same detach as for items, but here the destroy effect is spawned after the
                // particles are released.
                particlePart.transform.SetParent(transform.parent);
                particlePart.destroyIn(particlePart.fuseTime);
            }

            if (destroyFX != null)
            {
                GameObject.Instantiate(destroyFX, gameObject.transform.position, Quaternion.identity);
            }

            Object.Destroy(this.gameObject);
        }
    }
}
