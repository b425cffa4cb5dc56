using UnityEngine;
using ELNOVO.Manager;
using UnityEngine.SceneManagement;

namespace Game
{
    /// <summary>
    /// Functions used for callback of ui buttons, attach this to any ui or non-ui object
    /// </summary>
    public class ButtonCallbacks : MonoBehaviour
    {
        /// <summary>
        /// Example: this function can be called when unity button is clicked
        /// </summary>
        public void reloadScene()
        {
            // Loads by build index 1, so the scene order in the build settings decides which scene
            // this is.
            SceneManager.LoadScene(1);
        }


        /// <summary>
        /// Only writes a log line.
        /// </summary>
        public void testFunction(Vector2 _pos)
        {
            Debug.Log("Move");
        }
    }
}
