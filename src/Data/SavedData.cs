/*
 * Keeps lifetime play statistics and a per-install client ID as one ES2 record under a fixed key.
 * The singleton loads in its constructor, either filling itself from disk or generating an ID and
 * saving at once. Each on* event method then bumps a counter and saves immediately.
 */
using UnityEngine;
using System;

namespace Data
{
    /// <summary>
    /// Save through ES2.
    /// </summary>
    public class SavedData
    {
        static SavedData _instance;
        public static SavedData Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SavedData();
                }
                return _instance;
            }
            private set
            {

            }
        }

        private const string KEY_SAVE = "savedData.sav";

        public long bestScore;
        public bool seenTutorial;
        public int executionCount;
        public int playStartCount;
        public int playFinishCount;
        /// <summary>
        /// Stays -1 only until the constructor either loads a stored ID or generates one.
        /// </summary>
        public long clientID = -1;


        public SavedData()
        {
            load();
        }


        private void load()
        {
            ES2.Init();

            if (ES2.Exists(KEY_SAVE))
            {
                // Fills the fields of this instance rather than returning a new object, so the
                // singleton reference stays the same.
                ES2.Load<SavedData>(KEY_SAVE, this);
                Debug.Log("Loaded self from disk");

                Debug.Log("Best score: " + bestScore);
                Debug.Log("Execution count: " + executionCount);
                Debug.Log("Play starts: " + playStartCount);
                Debug.Log("Play finishes: " + playFinishCount);
            }
            else
            {
                var rawDate = DateTime.Now.ToFileTimeUtc();
                // Keeps the timestamp's digits above the last four and puts a random 0 to 9999 in
                // those four. Example: raw 133000000012345678 becomes 133000000012340000 plus the
                // random part.
                clientID = (rawDate / 10000) * 10000 + UnityEngine.Random.Range(0, 10000);
                Debug.Log("Created new data");

                save();
            }

            Debug.Log("Client ID: " + clientID);
        }

        private void save()
        {
            ES2.Save(this, KEY_SAVE);
            Debug.Log("Saved self to disk");
        }


        public void onAppLaunch()
        {
            executionCount++;
            save();
        }

        public void onGameStart()
        {
            playStartCount++;
            save();
        }

        public void onGameOver(GameResult _result)
        {
            // bestScore only grows; a cleared and a failed result are treated alike here, and both
            // increase playFinishCount.
            if (_result.score > bestScore)
            {
                bestScore = _result.score;
            }
            playFinishCount++;
            save();
        }
    }
}
