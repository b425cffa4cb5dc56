/*
 * Handles the lobby buttons. The arrows cycle the play mode with wrap-around, and moveToGame sets
 * the reversed-control flag for the mode and opens select on top of the lobby. The sound buttons
 * switch music and effects together and save the setting.
 */
using UnityEngine;
using ELNOVO.Manager;
using Global;
using DG.Tweening;

namespace Lobby.UI
{
	public class LobbyButtonCallbacks : MonoBehaviour
	{
		public LobbyControl controller;

		public void moveToGame()
		{
			controller.playHideTween();
			// Play sound
			Debug.Log("moveToGame");
            SoundMgr.CLICK();

			switch (GLOBAL.iMode)
			{
				case DEFINE.MODE.CLASSIC:
					GLOBAL.bRevers = false;
					break;
				case DEFINE.MODE.MOVE:
					GLOBAL.bRevers = false;
					break;
				case DEFINE.MODE.MODE3:
					GLOBAL.bRevers = true;
					break;
			}


			Platform.Analytics.Inst.onEnterSelectFunnel();
			
			// SceneControl.load hides the lobby buttons and waits 0.4 s before it loads select.
			SceneControl.load(SceneControl.SELECT_SCENE, UnityEngine.SceneManagement.LoadSceneMode.Additive);
			
		}

		public void TouchLeft()
		{
			Debug.Log("TouchLeft");

			GLOBAL.iMode--;
			// Stepping back from CLASSIC (0) gives -1, which wraps around to MODE3.
			if (GLOBAL.iMode < 0)
			{
				GLOBAL.iMode = DEFINE.MODE.MODE3;
			}

            SoundMgr.CLICK();
            controller.SetMode();
		}

		public void TouchRight()
		{
			Debug.Log("TouchRight");

			GLOBAL.iMode++;
			// Stepping past MODE3 gives NUM, which wraps around to CLASSIC.
			if (GLOBAL.iMode > DEFINE.MODE.MODE3)
			{
				GLOBAL.iMode = DEFINE.MODE.CLASSIC;
			}

            SoundMgr.CLICK();
            controller.SetMode();
		}

        public void setSoundActive()
		{
            SoundMgr.Inst.SetBGM_ON(true);
            SoundMgr.Inst.SetSFX_ON(true);
            // SetBGM_ON starts no track, so the lobby's BGM is played here.
            SoundMgr.BGM(controller.bgmKey);
            SoundMgr.CLICK();

            Data.GameDataStatus.Instance.saveSoundSettings();
        }

        public void setSoundInactive()
		{
            SoundMgr.Inst.SetBGM_ON(false);
            SoundMgr.Inst.SetSFX_ON(false);

            Data.GameDataStatus.Instance.saveSoundSettings();
        }
	}
}
