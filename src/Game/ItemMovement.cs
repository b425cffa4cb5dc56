/*
 * Gives a falling object a random downward speed once in Start and destroys it when it leaves the
 * bounds, beyond x ±7 or below y -10. A new speed range takes effect only if set before Start
 * runs.
 */
using UnityEngine;

namespace Game
{
    public class ItemMovement : MonoBehaviour
    {

        public const float SPAWN_POSITION = 6.0f;
        public const float OUT_OF_BOUND_POSITION = 7.0f;

        public const float OUT_OF_BOUND_Y_POSITION = -10.0f;

        public float minSpeed = 3;
        public float maxSpeed = 8;

        void Start()
        {
            Rigidbody2D rigidbody = gameObject.GetComponent<Rigidbody2D>();
            if (rigidbody != null)
            {
                float speed = Random.Range(minSpeed, maxSpeed);
                rigidbody.velocity = new Vector2(0, -speed);
            }
        }

        void Update()
        {
            if (Mathf.Abs(this.transform.position.x) > OUT_OF_BOUND_POSITION)
            {
                Destroy(gameObject);
            }
            else if (this.transform.position.y < OUT_OF_BOUND_Y_POSITION)
            {
                Destroy(gameObject);
            }
        }
    }
}
