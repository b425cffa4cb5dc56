/*
 * Boots the app: it caps the frame rate at 60, turns off Unity's default logger, and after one
 * frame initialises GameDataStatus and loads the lobby as a single scene.
 */
using UnityEngine;
using ELNOVO.Manager;
using DG.Tweening;
using System.Collections;
using Global;
using Data;
using UnityEngine.SceneManagement;

namespace Loader
{
    public class LoaderSceneControl : MonoBehaviour
    {
        void Start()
        {
            StartCoroutine(initLoader());

            Application.targetFrameRate = 60;
            Debug.logger.logEnabled = false;
        }

        private IEnumerator initLoader()
        {
            yield return new WaitForEndOfFrame();

            GameDataStatus.Instance.init();

            SceneControl.load(SceneControl.LOBBY_SCENE);
        }
    }
}
