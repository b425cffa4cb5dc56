/*
 * Lets child particle systems fade out instead of vanishing: emission is set to zero so live
 * particles finish, then the object is destroyed after the fuse.
 */
using UnityEngine;

namespace Game.FX
{
    public class FusedParticle : FusedObject
    {
        ParticleSystem[] _particles;


        void Awake()
        {
            _particles = this.gameObject.GetComponentsInChildren<ParticleSystem>();
        }

        public override void destroyIn(float _fuseTime)
        {
            foreach (ParticleSystem p in _particles)
            {
                stopParticle(p);
            }

            base.destroyIn(_fuseTime);
        }

        private void stopParticle(ParticleSystem _p)
        {
            // Zeroing both ends of the rate curve stops new particles without removing existing
            // ones.
            var e = _p.emission;
            var r = e.rate;
            r.constantMin = 0.0f;
            r.constantMax = 0.0f;
            e.rate = r;
        }
    }
}
