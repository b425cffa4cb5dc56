/*
 * Holds static, app-wide game state with no instances: settings flags, the chosen mode and level,
 * per-mode play records, timing marks and session data, all readable and writable from any scene.
 */
using UnityEngine;

using System;

using static Global.DEFINE;
using Data;

namespace Global
{
    public class GLOBAL
    {
        public static bool bBGM = true;
		public static bool bSFX = true;
		public static bool bNoti = true;
        public static bool bTouch = true;
        public static bool bNotiSet = false;
        public static bool bFirst = true;

        public static float UI_SCALE;

        public static SCENE CurrentSceneIdx;

        public static int iWeaponIdx;
        public static int iWeaponRandomIdx;
        public static int iPreWeaponIdx;


        public static bool bRevived;                        // 이번 플레이에 부활을 사용한 기록. (싱글 게임으로 진행되므로)
        public static int iScore;                           // 스코어
        public static bool bLoading;
        public static bool bPopupShow;

        public static bool bTuto;
        public static bool bDailyRewardShow = true;

        public static string sResultData;
        public static bool bAdReady;

        public static Texture2D ScreenShot;

        public static int iIapIdx;

        public static int iRewardDay;

        public static int iRewardAllDay;


        public static string sNowdate;
        public static string sLocale;
        public static int iClientGroup;

        public static bool bFirstSession;

        public static System.DateTime tLaunchTime; // 런치 시간
        public static System.DateTime tStepTime; // 마지막 응답시간
        public static System.DateTime tLevelStartTime; // 레벨 시작 시간
        public static System.DateTime tLevelEndTime; // 레벨 종료 시간

        /// <summary>
        /// Reset to CLASSIC each time LobbyControl starts, and cycled by the lobby arrows.
        /// </summary>
        public static DEFINE.MODE iMode;

        /// <summary>
        /// Set by the lobby from the chosen mode and true only for MODE3; PillarControl.setRevers
        /// copies it into a pillar's invertControl.
        /// </summary>
        public static bool bRevers;

        /// <summary>
        /// Indexed by MODE, so it must have an entry for every mode before LobbyControl.SetMode
        /// reads it.
        /// </summary>
        public static int[] iLevel;
        public static bool[][] bLevelCleared;
        public static int[][] iLevelPlayCnt;
        public static int[][] iLevelClearCnt;
        public static int[][] iLevelFailCnt;

        public static int iSelectLevel;
        public static int iPlayCnt;
    }
}
