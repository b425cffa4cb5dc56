/*
 * Runs every scene change through one persistent instance, so scenes can be switched from static
 * calls anywhere. Start records the instance, keeps its object alive across loads and copies the
 * inspector scene names into static properties; until Start runs, every public method returns
 * false and does nothing. After that, each call shows sceneLoadBlocker, starts a coroutine and
 * returns true at once, before the change happens. The coroutines wait in real time and then
 * unload or additively load scenes, so the lobby stays loaded beneath select, game and result.
 * They then set the active scene, restore the lobby's buttons where needed and hide the blocker.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

using Global;
using Lobby;

namespace Global
{
    public class SceneControl : MonoBehaviour
    {
        public string lobbyScene;
        public string gameScene;
        public string resultScene;
        public string selectScene;
        public GameObject sceneLoadBlocker;
        /// <summary>
        /// Set in Start; the static methods reach the blocker and the coroutine runner through it.
        /// </summary>
        private static SceneControl Instance;

        /// <summary>
        /// The number of seconds of unscaled wait before each change, which still passes while
        /// Time.timeScale is zero.
        /// </summary>
        public float sceneMovementLockTime = 0.2f;

        public static string LOBBY_SCENE { get; private set; }
        public static string GAME_SCENE { get; private set; }
        public static string RESULT_SCENE { get; private set; }
        public static string SELECT_SCENE { get; private set; }

        void Start()
        {
            Instance = this;
            // Keeps this object, its coroutines and the blocker alive when a scene is loaded in
            // Single mode.
            DontDestroyOnLoad(this.gameObject);

            LOBBY_SCENE = lobbyScene;
            GAME_SCENE = gameScene;
            RESULT_SCENE = resultScene;
            SELECT_SCENE = selectScene;
        }

        /// <summary>
        /// Any scene name may be passed, but only SELECT_SCENE and RESULT_SCENE get the button and
        /// delay handling.
        /// </summary>
        public static bool load(string _sceneName, LoadSceneMode _mode = LoadSceneMode.Single)
        {
            if (Instance != null)
            {
                bool bDelay = false;
                // Going to select or result hides the lobby's buttons, and select also waits a
                // fixed 0.4 s instead of sceneMovementLockTime.
                if (_sceneName == SELECT_SCENE || _sceneName == RESULT_SCENE )
                {
                    if (_sceneName == SELECT_SCENE)
                    {
                        bDelay = true;
                    }

                    // GameObject.Find returns null when no active object has this name, for
                    // example when the lobby is not loaded, and the buttons are then left alone.
                    GameObject _g = GameObject.Find("LobbyControl");
                    if (_g != null)
                    {
                        LobbyControl _c = _g.GetComponent<LobbyControl>();
                        if (_c != null)
                        {
                            _c.ToggleBtnSet(false);
                        }
                    }

                    
                }

                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(loadScene(_sceneName, _mode,bDelay));
                return true;
            }
            return false;
        }

        private static IEnumerator loadScene(string _sceneName, LoadSceneMode _mode = LoadSceneMode.Single,bool _bDelay = false)
        {
            if (_bDelay)
            {
                yield return new WaitForSecondsRealtime(0.4f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            }

            // Yielding the AsyncOperation resumes only once the load has finished, which
            // SetActiveScene needs because a scene must be loaded before it can become active.
            yield return SceneManager.LoadSceneAsync(_sceneName, _mode);
            if (_mode == LoadSceneMode.Additive)
            {
                // The active scene receives newly created objects, and a Single load already makes
                // the new scene active.
                SceneManager.SetActiveScene(SceneManager.GetSceneByName(_sceneName));
            }
            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
        }

        /// <summary>
        /// Moves from the select screen into the game, and expects select to be loaded additively
        /// over the lobby, as moveToGame does.
        /// </summary>
        public static bool lobbyToGame()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }
                
                Instance.StartCoroutine(lobbyToGameScene());
                return true;
            }
            return false;
        }

        private static IEnumerator lobbyToGameScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Select is unloaded before game is loaded, so only lobby and game remain;
            // reloadSelect later loads select again.
            yield return SceneManager.UnloadSceneAsync(SELECT_SCENE);
            yield return SceneManager.LoadSceneAsync(GAME_SCENE, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(GAME_SCENE));

            GameObject _g = GameObject.Find("LobbyControl");
            if (_g != null)
            {
                LobbyControl _c = _g.GetComponent<LobbyControl>();
                if (_c != null)
                {
                    // Shows the lobby's buttons again after load hid them on the way to select.
                    _c.ToggleBtnSet(true);
                }
            }

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
        }

        public static bool reloadGame()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadGameScene());
                return true;
            }
            return false;
        }

        private static IEnumerator reloadGameScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Both result and game are unloaded and game is loaded anew, so play restarts from the
            // scene's initial state instead of from the ended run.
            yield return SceneManager.UnloadSceneAsync(RESULT_SCENE);
            yield return SceneManager.UnloadSceneAsync(GAME_SCENE);
            yield return SceneManager.LoadSceneAsync(GAME_SCENE, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(GAME_SCENE));

            GameObject _g = GameObject.Find("LobbyControl");
            if (_g != null)
            {
                LobbyControl _c = _g.GetComponent<LobbyControl>();
                if (_c != null)
                {
                    _c.ToggleBtnSet(true);
                }
            }

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
        }

        /// <summary>
        /// Returns from game and result to the lobby without reloading the lobby.
        /// </summary>
        public static bool reloadLobby()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadLobbyScene());
                return true;
            }
            return false;
        }

        private static IEnumerator reloadLobbyScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            yield return SceneManager.UnloadSceneAsync(RESULT_SCENE);
            yield return SceneManager.UnloadSceneAsync(GAME_SCENE);
            // The lobby was never unloaded, so it only needs to become active again; its show
            // tween and mode panel are then replayed to restore the lobby view.
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(LOBBY_SCENE));

            GameObject _g = GameObject.Find("LobbyControl");
            if (_g != null)
            {
                LobbyControl _c = _g.GetComponent<LobbyControl>();
                if (_c != null)
                {
                    _c.ToggleBtnSet(true);
                    _c.playShowTween();
                    _c.SetMode();
                }
            }

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
        }

        public static bool reloadSelect()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadSelectScene());
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the other paths, this one leaves the lobby's buttons as they are.
        /// </summary>
        private static IEnumerator reloadSelectScene()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            yield return SceneManager.UnloadSceneAsync(RESULT_SCENE);
            yield return SceneManager.UnloadSceneAsync(GAME_SCENE);
            // lobbyToGame unloaded select, so it is loaded again before it is activated.
            yield return SceneManager.LoadSceneAsync(SELECT_SCENE, LoadSceneMode.Additive);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(SELECT_SCENE));

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
        }

        /// <summary>
        /// Backs out of the select screen straight to the lobby.
        /// </summary>
        public static bool reloadLobbyFromSelect()
        {
            if (Instance != null)
            {
                if (Instance.sceneLoadBlocker != null)
                {
                    Instance.sceneLoadBlocker.SetActive(true);
                }

                Instance.StartCoroutine(reloadLobbySceneFromSelect());
                return true;
            }
            return false;
        }

        private static IEnumerator reloadLobbySceneFromSelect()
        {
            yield return new WaitForSecondsRealtime(Instance.sceneMovementLockTime);
            // Only select sits above the lobby here, so unloading it alone returns to the lobby.
            yield return SceneManager.UnloadSceneAsync(SELECT_SCENE);
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(LOBBY_SCENE));

            GameObject _g = GameObject.Find("LobbyControl");
            if (_g != null)
            {
                LobbyControl _c = _g.GetComponent<LobbyControl>();
                if (_c != null)
                {
                    _c.ToggleBtnSet(true);
                    _c.playShowTween();
                    _c.SetMode();
                }
            }

            if (Instance.sceneLoadBlocker != null)
            {
                Instance.sceneLoadBlocker.SetActive(false);
            }
        }
    }
}
