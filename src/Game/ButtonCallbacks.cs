using UnityEngine;
using ELNOVO.Manager;
using UnityEngine.SceneManagement;
using Global;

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
            // Loads by build index, so the scene order in the build settings must follow
            // DEFINE.SCENE.
            SceneManager.LoadScene((int)DEFINE.SCENE.LOBBY);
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
