using UnityEngine;
using UnityEngine.UI;
using ELNOVO.Manager;
using Data;
using Global;

namespace Result
{
	/// <summary>
	/// Shows the last game's result over the game, and its button callbacks.
	/// </summary>
	public class ResultControl : MonoBehaviour
	{
		public GameObject clearedObject;
		public GameObject failedObject;
		public Text scoreText;
		public Text bestScoreText;

		void Start()
		{
			clearedObject.SetActive(GameResult.Last.isCleared);
			failedObject.SetActive(!GameResult.Last.isCleared);
			scoreText.text = GameResult.Last.score.ToString();
			bestScoreText.text = SavedData.Instance.bestScore.ToString();
		}

		public void retry()
		{
			SoundMgr.CLICK();
			SceneControl.reloadGame();
		}

		public void moveToLobby()
		{
			SoundMgr.CLICK();
			SceneControl.reloadLobby();
		}

		public void moveToSelect()
		{
			SoundMgr.CLICK();
			SceneControl.reloadSelect();
		}
	}
}
