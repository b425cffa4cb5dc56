/*
 * Collects constants and enums for popup and preference names, scene, ad, platform, popup, share
 * and play-mode identifiers, popup animation settings and per-mode level caps. The class has no
 * instance state, since all of its fields are const or static.
 */
using UnityEngine;

namespace Global
{
    public class DEFINE : MonoBehaviour
    {
        public const string PREF_KEY_BGM = "prefkeybgm";
        public const string PREF_KEY_SFX = "prefkeysfx";
        /// <summary>
        /// These names are indexed by POPUP values, from POPUP_CONFIG (0) for "Popup_Config" to
        /// POPUP_EXIT (5), so the two lists must stay in the same order.
        /// </summary>
        public static readonly string[] POPUP_NAME = { "Popup_Config",
                                                    "Popup_Level_Clear",
                                                    "Popup_Level_Failed",
                                                    "Popup_Skip",
                                                    "Popup_Pause",
                                                    "Popup_Exit" };

        /// <summary>
        /// Each enum reserves NONE = -1 for "no value" and ends with NUM, which equals the number
        /// of real entries and can serve as a loop bound.
        /// </summary>
        public enum SCENE
        {
            NONE = -1,

            MAIN = 0,
            LOBBY,
            SELECT,
            GAME,

            NUM,
        };

        public enum AD
        {
            NONE = -1,

            EXP = 0,
            CONTINUE,

            NUM,
        };

        public enum VERSION
        {
            NONE = -1,

            ANDROID = 0,
            IOS,

            NUM,
        };

        public static int APP_VERSION_IOS = 91;
        public static int APP_VERSION_ANDROID = 91;
        public static string APP_VERSION_IOS_S = "Ver 0.9.1";
        public static string APP_VERSION_ANDROID_S = "Ver 0.9.1";
        public static VERSION PLATFORM = VERSION.ANDROID;

        public enum POPUP
        {
            NONE = -1,

            POPUP_CONFIG = 0,
            POPUP_LEVEL_CLEAR,
            POPUP_LEVEL_FAILED,
            POPUP_SKIP,
            POPUP_PAUSE,
            POPUP_EXIT,

            NUM,
        };
        public enum SHARE
        {
            NONE = -1,

            SCORE = 0,
            GATCHA,

            NUM,
        };

        /// <summary>
        /// MODE values index per-mode arrays such as MAX_LEVEL, GLOBAL.iLevel and LobbyControl's
        /// gMode, and MODE3 is the last real mode, where the lobby arrows wrap around.
        /// </summary>
        public enum MODE
        {
            NONE = -1,

            CLASSIC = 0,
            MOVE,
            MODE3,

            NUM,
        };

        public static float POPUP_SCALE_MIN = 0.01f;
        public static float POPUP_SCALE_MAX = 1f;
        public static float POPUP_PUNCH_SCALE = 0.15f;
        public static float POPUP_ANI_TIME = 0.1f;
        public static float POPUP_ANI_TIME2 = 0.1f;

        public static Vector3 STARTPOS = new Vector3(0f, 40f, 0f);
        public static int AD_COOLTIME = 300;
        public static int AD_SHOP_COIN = 300;
        public static string[] COIN_TIER = {"0",
                                        "US$ 0.99",
                                        "US$ 1.99",
                                        "US$ 2.99" };

        /// <summary>
        /// There is one cap per MODE entry, and LobbyControl shows it as the denominator of a
        /// mode's progress, e.g. "12/60".
        /// </summary>
        public static int[] MAX_LEVEL = { 60, 60, 60 };
    }
}
