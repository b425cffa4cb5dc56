/*
 * Carries the chosen level ID from the menu into the game scene and turns it into an instantiated
 * level prefab. The singleton creates its own GameObject on first access and keeps it across scene
 * loads once Start has run. setResource must be called before getResource, which picks a Resources
 * folder by GLOBAL.iMode.
 */
using UnityEngine;
using Global;
using ELNOVO.util;

namespace Game
{
    public class GameSetupData : MonoBehaviour
    {
        private static GameSetupData _instance;

        public static GameSetupData Instance
        {
            get
            {
                if (null == _instance)
                {
                    var newGO = new GameObject();
                    newGO.name = "GameSetupData";
                    _instance = newGO.AddComponent<GameSetupData>();
                }

                return _instance;
            }
            private set
            {

            }
        }

        private string _resourceID;

        void Start()
        {
            // Until Start has run, a scene load still destroys this object along with the stored
            // ID.
            DontDestroyOnLoad(gameObject);
        }

        public void setResource(string _id)
        {
            _resourceID = _id;
        }


        public GameObject getResource(Transform _2dParent, Transform _uiParent)
        {
            Debug.Log("getResource");

            string strPath = string.Empty;

            switch (GLOBAL.iMode)
            {
                case DEFINE.MODE.CLASSIC:
                    // The ID is parsed as an integer before formatting, so an unset or non-numeric
                    // ID makes int.Parse throw.
                    strPath = "Classic_Levels/" + Utils.formatNumber5(int.Parse(_resourceID));
                    break;

                case DEFINE.MODE.MOVE:
                    strPath = "Move_Levels/" + Utils.formatNumber5(int.Parse(_resourceID));
                    break;

                case DEFINE.MODE.MODE3:
                    strPath = "Reverse_Levels/" + Utils.formatNumber5(int.Parse(_resourceID));
                    break;
            }

            Debug.Log("getResource :" + strPath);

            Object replica = Resources.Load(strPath);
            if (replica != null)
            {
                // Returns the new instance, or null when nothing exists at the path, in which case
                // GameControl skips level setup.
                return (Instantiate(replica, _2dParent) as GameObject);
            }

            return null;
        }
    }
}
