/*
 * Runs one level. Start finds the pillars if they are unassigned, counts a play start,
 * instantiates the level prefab through GameSetupData and sets up the pillars, paddle and ball
 * from its LevelData. While playing, touches go to the pillar on the touched side. Items and
 * obstacles report back through the static gameOver and checkForGameClear wrappers, which reach
 * the last started instance. Either ending clears _isPlaying once, records a GameResult, updates
 * SavedData and analytics, hides the item container and loads the result scene additively.
 */
using UnityEngine;
using ELNOVO.Manager;
using Data;
using Global;
using UnityEngine.SceneManagement;
using Platform;
using System.Collections.Generic;

namespace Game
{
    public class GameControl : MonoBehaviour
    {
        /// <summary>
        /// Set in Start; the static wrappers do nothing while it is null, and a later GameControl's
        /// Start replaces it.
        /// </summary>
        private static GameControl Instance;

        public PillarControl leftPillar;
        public PillarControl rightPillar;

        public Transform levelContainer;
        public Transform levelUIContainer;

        public PlayerBehavior ball;

        public GameObject[] paddle;

        /// <summary>
        /// Built in parseSetupObject, and only when a level prefab was loaded.
        /// </summary>
        List<ItemBehavior> listItem;
        List<ObstacleBehavior> listObs;

        public GameObject gItemContainer;

        private bool _isPlaying = true;
        private float _startingTime;
        /// <summary>
        /// Number of items in the level prefab; a point count reaching this clears the level.
        /// </summary>
        private int _itemsToGet;


        void Start()
        {
            Instance = this;

            Debug.Log("Game Start");

            if (leftPillar == null)
            {
                var go = GameObject.Find("LeftPillar");
                if (go != null)
                {
                    leftPillar = go.GetComponent<PillarControl>();
                }
            }
            if (rightPillar == null)
            {
                var go = GameObject.Find("RightPillar");
                if (go != null)
                {
                    rightPillar = go.GetComponent<PillarControl>();
                }
            }

            // Counted before the level loads, so a start is saved even if no level prefab is
            // found.
            SavedData.Instance.onGameStart();

            parseSetupObject();

            _startingTime = Time.time;
        }

        void FixedUpdate()
        {
            leftPillar.onFixedUpdate();
            rightPillar.onFixedUpdate();
        }


        private void parseSetupObject()
        {

            Debug.Log("parseSetupObject");
            // Loads the prefab chosen earlier through GameSetupData.setResource, under
            // levelContainer; null when nothing exists at the resource path.
            GameObject replica = GameSetupData.Instance.getResource(levelContainer, levelUIContainer);

            if (replica != null)
            {
                LevelData data = replica.GetComponent<LevelData>();
                if (data != null)
                {
                    // Config pillars
                    if (leftPillar != null)
                    {
                        leftPillar.lowerPillarLimit = data.minWaterHeight;
                        leftPillar.upperPillarLimit = data.maxWaterHeight;

                        leftPillar.setRevers();
                        leftPillar.setFirstPosition();
                    }
                    if (rightPillar != null)
                    {
                        // A zero right-side limit falls back to the shared limit. Example: min_R 0
                        // and min -5 give the right pillar -5, while min_R -3 gives -3.
                        rightPillar.lowerPillarLimit = (data.minWaterHeight_R == 0.0f? data.minWaterHeight : data.minWaterHeight_R);
                        rightPillar.upperPillarLimit = (data.maxWaterHeight_R == 0.0f? data.maxWaterHeight : data.maxWaterHeight_R);

                        rightPillar.setRevers();
                        rightPillar.setFirstPosition();
                    }

                    float fSet = 0.0f;
                    // The paddle and ball start above the top limit, or above the bottom limit
                    // when GLOBAL.bRevers is set. Example: max 4, not reversed: paddle at y 4.8,
                    // ball at y 5.3.
                    if(!GLOBAL.bRevers)fSet = data.maxWaterHeight;
                    else fSet = data.minWaterHeight;

                    // paddlIdx picks one of the paddle objects; the others keep whatever active
                    // state they already had.
                    paddle[data.paddlIdx].SetActive(true);
                    paddle[data.paddlIdx].GetComponent<GamePaddle>().SetFirstPosition(fSet + 0.8f);
                    ball.SetFirstPosition(data.ballStartX, fSet + 1.3f);
                }

                listItem = new List<ItemBehavior>();
                ItemBehavior[] listTemp = replica.GetComponentsInChildren<ItemBehavior>();
                // Items are counted once here. Collected items are destroyed later, and their list
                // slots then compare equal to null, which onCheckForGameClear skips.
                _itemsToGet = listTemp.Length;
                for(int i = 0; i < _itemsToGet; i++)
                {
                    listItem.Add(listTemp[i]);
                }

                listObs = new List<ObstacleBehavior>();
                ObstacleBehavior[] listObsTemp = replica.GetComponentsInChildren<ObstacleBehavior>();
                for (int i = 0; i < listObsTemp.Length; i++)
                {
                    listObs.Add(listObsTemp[i]);
                }
            }
        }

        public void resetStartTime()
        {
            _startingTime = Time.time;
        }


        /// <param name="_worldPos"></param>
        public void onTouchInput(Vector3 _worldPos)
        {
            // Touches after the game ends are ignored. An x above 0 goes to the right pillar, and
            // x exactly 0 goes to the left one.
            if (_isPlaying)
            {
                getPillarByPosition(_worldPos).onTouchInput();
            }
        }

        private PillarControl getPillarByPosition(Vector3 _worldPos)
        {
            return (_worldPos.x > 0) ? rightPillar : leftPillar;
        }


        private void doGameOver(PlayerBehavior _player, bool _killedByCollision)
        {
            // The shared _isPlaying flag makes game over and clear one-shot and exclusive:
            // whichever comes first ends the level, and later calls do nothing.
            if (_isPlaying)
            {
                _isPlaying = false;

                _player.processDeath();
                // A failed run records the player's score and false; the level code is the same
                // fixed string for every level.
                GameResult.recordLastGame("LV_CODE", _player.score, false, Time.time - _startingTime);
                SavedData.Instance.onGameOver(GameResult.Last);
                Platform.Analytics.Inst.onLevelFailed(0);

                gItemContainer.SetActive(false);
                // Loaded additively, so this scene stays underneath the result scene.
                SceneControl.load(SceneControl.RESULT_SCENE, LoadSceneMode.Additive);

                SoundMgr.SFX(SOUND.SFX_OVER);
                Debug.Log(GameResult.Last);
            }
        }

        /// <summary>
        /// Called with the player's current point count. It first updates every remaining item and
        /// obstacle, so those whose idx is at or below the count become opaque and simulated, and
        /// then ends the level as cleared once the count reaches the item total. Example: with 5
        /// items, count 3 unlocks idx 1 to 3, and count 5 clears.
        /// </summary>
        private void onCheckForGameClear(int _currentPoint)
        {
            for (int i = 0; i < _itemsToGet; i++)
            {
                if (listItem[i] != null)
                {
                    listItem[i].SetActivation(_currentPoint);
                }
            }

           for(int i = 0; i < listObs.Count; i++)
            {
                if (listObs[i] != null)
                {
                    listObs[i].SetActivation(_currentPoint);
                }
            }

            // With zero items in the level, the first call clears it.
            if (_currentPoint >= _itemsToGet)
            {
                if (_isPlaying)
                {
                    _isPlaying = false;

                    GameResult.recordLastGame("LV_CODE", _currentPoint, true, Time.time - _startingTime);
                    SavedData.Instance.onGameOver(GameResult.Last);
                    // Reports whether this level had been cleared before; it is read before the
                    // flag is set below, which also keeps a repeat clear from raising iLevel.
                    Platform.Analytics.Inst.onLevelCleared(Global.GLOBAL.bLevelCleared[(int)Global.GLOBAL.iMode][Global.GLOBAL.iSelectLevel]);
                    Platform.Analytics.Inst.onLevelClearedFunnel();

                    // 클리어 했음. A first clear adds one to the mode's progress.
                    if (!Global.GLOBAL.bLevelCleared[(int)Global.GLOBAL.iMode][Global.GLOBAL.iSelectLevel])
                    {
                        Global.GLOBAL.iLevel[(int)Global.GLOBAL.iMode]++;
                    }
                    Global.GLOBAL.bLevelCleared[(int)Global.GLOBAL.iMode][Global.GLOBAL.iSelectLevel] = true;

                    gItemContainer.SetActive(false);
                    SceneControl.load(SceneControl.RESULT_SCENE, LoadSceneMode.Additive);

                    SoundMgr.SFX(SOUND.SFX_CLEAR);
                }
            }
        }



        // Static methods

        public static void gameOver(PlayerBehavior _player, bool _killedByCollision)
        {
            // Does nothing when no GameControl has started, such as outside the game scene.
            if (Instance != null)
            {
                Instance.doGameOver(_player, _killedByCollision);
            }
        }

        public static void checkForGameClear(int _currentPoint)
        {
            if (Instance != null)
            {
                Instance.onCheckForGameClear(_currentPoint);
            }
        }

        /// <summary>
        /// False both when no GameControl exists and after the level has ended, so items and
        /// generators treat the two cases the same.
        /// </summary>
        public static bool isPlaying()
        {
            if (Instance != null)
            {
                return Instance._isPlaying;
            }
            return false;
        }
    }
}
