/*
 * Drives the lobby screen. Each Start resets the mode to CLASSIC, shows that mode's panel and
 * progress, plays the show tween, syncs the sound button and starts the lobby music. While no game
 * is running and the lobby is the only loaded scene, FixedUpdate steps both pillars as a
 * background animation.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

using Data;
using Global;
using Game;
using Lobby.UI;
using ELNOVO.Manager;

namespace Lobby
{
	public class LobbyControl : MonoBehaviour
	{
		public bool inversedControl;

		public GameObject logoObject;
		public GameObject buttonObject;
		public ToggleButton soundButtonObject;

		public PillarControl leftPillar;
		public PillarControl rightPillar;

		public GameObject[] gMode;
		public UnityEngine.UI.Text[] tProgress;

		public string bgmKey;

		/// <summary>
		/// Static, so it survives lobby reloads, and initGame's coroutine runs only once per app
		/// run.
		/// </summary>
		private static bool _isInitiated = false;

		// Use this for initialization
		void Start()
		{
			if (!_isInitiated)
			{
				StartCoroutine(initGame());
			}

			GLOBAL.iMode = DEFINE.MODE.CLASSIC;

			SetMode();

			playShowTween();

			setupSoundButton();

			SoundMgr.BGM(bgmKey);
		}

		public void ToggleBtnSet(bool _bShow)
		{
			Debug.Log("ToggleBtnSet:" + _bShow);

			soundButtonObject.SetVisible(_bShow);
		}

		public void playHideTween()
		{
			DOTween.Restart(logoObject, "logo_hide",true);
			DOTween.Restart(buttonObject, "logo_hide",true);
		}

		public void playShowTween()
		{
			DOTween.Restart(logoObject, "logo_show", true);
			DOTween.Restart(buttonObject, "logo_show",true);
		}

		public void SetMode()
		{
			for (int i = 0; i < (int)DEFINE.MODE.NUM;i++)
			{
				if (GLOBAL.iMode == (DEFINE.MODE)i)
				{
					gMode[i].SetActive(true);
					// Only the selected mode's text is written; e.g. MOVE with GLOBAL.iLevel[1] of
					// 12 shows "12/60".
					tProgress[i].text = GLOBAL.iLevel[i] + "/" + DEFINE.MAX_LEVEL[i];
				}
				else
				{
					gMode[i].SetActive(false);
				}
			}
		}

		private void setupSoundButton()
		{
			if (soundButtonObject != null && SoundMgr.Inst != null)
			{
				soundButtonObject.changeTo(SoundMgr.Inst.settings.sfxActive);
			}
		}

		private void FixedUpdate()
		{
			if (!GameControl.isPlaying() && UnityEngine.SceneManagement.SceneManager.sceneCount <= 1)
			{
				// Touching on every step holds the pillars in their touch direction, which is
				// downward unless a pillar's invertControl is set; with inversedControl the
				// pillars rest at their untouched edge.
				if (!inversedControl)
				{
					leftPillar.onTouchInput();
					rightPillar.onTouchInput();
				}

				leftPillar.onFixedUpdate();
				rightPillar.onFixedUpdate();
			}
		}

		private IEnumerator initGame()
		{
			yield return new WaitForEndOfFrame();

			_isInitiated = true;

			yield break;
		}
	}
}
