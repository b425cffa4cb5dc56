using UnityEngine;
using ELNOVO.Manager;
using Global;
using Game;

namespace Select
{
	/// <summary>
	/// The select scene's button callbacks.
	/// </summary>
	public class SelectControl : MonoBehaviour
	{
		/// <summary>
		/// _level is the level number, 1 to MAX_LEVEL.
		/// </summary>
		public void selectLevel(int _level)
		{
			SoundMgr.CLICK();

			GLOBAL.iSelectLevel = _level - 1;
			GameSetupData.Instance.setResource(_level.ToString());
			SceneControl.lobbyToGame();
		}

		public void moveToLobby()
		{
			SoundMgr.CLICK();

			SceneControl.reloadLobbyFromSelect();
		}
	}
}
