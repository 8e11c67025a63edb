/*
 * Shows the CanvasGroup and lets it take input and raycasts while the toggle is on, and hides and
 * disables it while off; only value changes after Awake are applied.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlanetCommander
{
	public partial class UISimpleToggleHandler : MonoBehaviour
	{
		[SerializeField]
		private Toggle _toggle;
		[SerializeField]
		private CanvasGroup _canvasGroup;

		void Awake()
		{
			if (_toggle == null)
			{
				_toggle = GetComponent<Toggle>();
			}

			_toggle.onValueChanged.AddListener(OnToggle);
		}

		void OnDestroy()
		{
			_toggle.onValueChanged.RemoveAllListeners();
		}

		private void OnToggle(bool active)
		{
			_canvasGroup.interactable = active;
			_canvasGroup.alpha = active ? 1 : 0;
			_canvasGroup.blocksRaycasts = active;
		}
	}
}
