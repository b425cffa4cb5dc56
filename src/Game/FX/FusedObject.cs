/*
 * Destroys its GameObject after a delay; fuseTime is the default delay callers pass in.
 */
using UnityEngine;

namespace Game.FX
{
    public class FusedObject : MonoBehaviour
    {
        public float fuseTime = 1.0f;

        public virtual void destroyIn(float _fuseTime)
        {
            Destroy(this.gameObject, _fuseTime);
        }
    }
}
