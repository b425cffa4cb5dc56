/*
 * A collectible in the level. Touching the player adds one point, plays its sound and spawns the
 * destroy effect, then removes the item while its particle child fades out. Items with idx above
 * zero start faded and non-simulated, and GameControl unlocks them as the point count reaches
 * their idx; idx 0 items are never changed by this.
 */
using UnityEngine;
using Game.FX;
using ELNOVO.Manager;

namespace Game
{
    public class ItemBehavior : MonoBehaviour
    {
        public int idx = 0;
        public FusedParticle particlePart;
        public GameObject destroyFX;

        public float scaleMin = 0.7f;
        public float scaleMax = 1.3f;

        public Rigidbody2D rigid;
        public SpriteRenderer spr;

        public string obtainSoundKey;

        void Start()
        {
            // Random uniform scale, between 0.7 and 1.3 times the prefab size by default.
            transform.localScale = Vector3.one * Random.Range(scaleMin, scaleMax);

            SetActivation(0);
        }

        public void SetActivation(int _iCnt)
        {
            // idx 0 opts out, so such items keep their prefab color and physics state.
            if (idx == 0) return;

            if(idx <= _iCnt)
            {
                spr.color = new Color(1, 1, 1, 1);
                rigid.simulated = true;
            }
            else
            {
                spr.color = new Color(1, 1, 1, 0.5f);
                // With simulation off, the body takes part in no collisions, so a locked item
                // cannot be collected.
                rigid.simulated = false;
            }
        }

        void OnTriggerEnter2D(Collider2D _other)
        {
            processCollision(_other);
        }

        void OnCollisionEnter2D(Collision2D _other)
        {
            processCollision(_other.collider);
        }

        /// <summary>
        /// Both trigger and solid contacts collect, so the item's collider may be of either kind.
        /// Nothing is collected once the game has ended.
        /// </summary>
        private void processCollision(Collider2D _other)
        {
            if (GameControl.isPlaying())
            {
                PlayerBehavior player = _other.gameObject.GetComponent<PlayerBehavior>();
                if (player != null)
                {
                    player.increaseScore(1);
                    SoundMgr.SFX(obtainSoundKey);

                    if (destroyFX != null)
                    {
                        GameObject.Instantiate(destroyFX, gameObject.transform.position, Quaternion.identity);
                    }

                    destroySelf();
                }
            }
        }

        private void destroySelf()
        {
            if (particlePart != null)
            {
                // Reparented first so destroying this object does not take the particles with it;
                // they then stop emitting and go after fuseTime.
                particlePart.transform.SetParent(transform.parent);
                particlePart.destroyIn(particlePart.fuseTime);
            }
            Object.Destroy(this.gameObject);
        }
    }
}
