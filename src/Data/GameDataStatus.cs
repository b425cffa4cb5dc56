/*
 * Loads saved sound settings and progress at startup, and saves sound settings on request, through
 * a singleton created on first access. init reads the sound settings into SoundMgr when one
 * exists, then lets SavedData count the launch, and only after that allocates new per-mode
 * progress arrays in GLOBAL. Sound settings are kept under their own ES2 key, apart from the
 * SavedData record.
 */
using UnityEngine;
using System.Linq;
using ELNOVO.Manager;
using Global;

namespace Data
{
    public class GameDataStatus
    {
        static GameDataStatus _instance;
        /// <summary>
        /// Created on first read; the private setter has an empty body, so assigning Instance
        /// changes nothing.
        /// </summary>
        public static GameDataStatus Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameDataStatus();
                }
                return _instance;
            }
            private set
            {

            }
        }

        public GameDataStatus() {
        }


        /// <summary>
        /// Load data from file
        /// </summary>
        public void init()
        {
            readFromSavedData();

            // Progress per mode, read by the lobby's SetMode and by GameControl.
            GLOBAL.iLevel = new int[(int)DEFINE.MODE.NUM];
            // One bool array per mode, sized by that mode's DEFINE.MAX_LEVEL entry. Both arrays
            // are rebuilt on every init call, so they start at 0 and false whatever was saved.
            GLOBAL.bLevelCleared = DEFINE.MAX_LEVEL.Select(_max => new bool[_max]).ToArray();
        }

         /// <summary>
         /// Read data from "ES2"
         /// </summary>
        public void readFromSavedData()
        {
            // With no SoundMgr present, sound settings are neither loaded nor applied, but
            // SavedData below is still loaded and updated.
            if (SoundMgr.Inst != null)
            {
                // load sound settings from file
                SoundSettings savedSettings = null;
                if (ES2.Exists(SoundSettings.SAVE_FILE_KEY))
                {
                    savedSettings = ES2.Load<SoundSettings>(SoundSettings.SAVE_FILE_KEY);
                    Debug.Log("Loaded sound settings");
                }
                else
                {
                    Debug.Log("Sound settings not found");
                }

                // A null argument keeps the settings SoundMgr already holds, which are the
                // defaults made in its Awake.
                SoundMgr.Inst.Init(savedSettings);
            }

            // load saved data
            SavedData.Instance.onAppLaunch();
        }


        /// <summary>
        /// Save sound settings
        /// </summary>
        public void saveSoundSettings()
        {
            // Writes under the same key readFromSavedData loads from, so the next launch gets
            // these values.
            if (SoundMgr.Inst != null)
            {
                if (SoundMgr.Inst.settings != null)
                {
                    ES2.Save<SoundSettings>(SoundMgr.Inst.settings, SoundSettings.SAVE_FILE_KEY);
                    Debug.Log("Saved sound settings");
                }
                else
                {
                    Debug.Log("Sound settings was null, save failed");
                }
            }
        }
    }
}
