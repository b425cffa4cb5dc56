/*
 * Moves its object to a given height, keeping its x and z; used to place the paddle at level
 * start.
 */
using UnityEngine;

namespace Game
{
    public class GamePaddle : MonoBehaviour
    {
        public void SetFirstPosition(float fY)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, fY, this.gameObject.transform.position.z);
        }
    }
}
