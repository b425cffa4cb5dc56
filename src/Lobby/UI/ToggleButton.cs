using UnityEngine;

namespace Lobby.UI
{
	/// <summary>
	/// A two-faced button: the scene assigns its on and off face objects.
	/// </summary>
	public class ToggleButton : MonoBehaviour
	{
		public GameObject onObject;
		public GameObject offObject;

		public void SetVisible(bool _bShow)
		{
			gameObject.SetActive(_bShow);
		}

		public void changeTo(bool _isOn)
		{
			onObject.SetActive(_isOn);
			offObject.SetActive(!_isOn);
		}
	}
}
