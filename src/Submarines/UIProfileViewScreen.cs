/*
 * Shows another player's profile. Callers pass the player id to RequestPlayerProfile, which
 * forwards it to the embedded profile tab. Enabling the screen hides the main screen, and
 * disabling it shows the main screen again as an overlay. The back button steps back in the GUI
 * history and then closes this object.
 */
using UI.Screens.main;
using DraviBex.UI;
using ServerShared.Requests;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIProfileViewScreen : MonoBehaviour
	{
		[Dependency]
		private Gui _gui;
		[SerializeField]
		private UnityEngine.UI.Button _buttonBack;
		[SerializeField]
		private UIPlayerProfileTab _uiPlayerProfileTab;
		private bool isShowing;

		private void Awake()
		{
			isShowing = false;
			ContainerHolder.Container.BuildUp(this);
			_buttonBack.onClick.AddListener(OnBack);
		}

		private void OnEnable()
		{
			isShowing = true;
			_gui.Hide<UiMainScreenController>(false);
		}

		protected void OnDisable()
		{
			isShowing = false;
			_gui.Show<UiMainScreenController>(GuiScreenType.Overlay);
		}

		private void OnDestroy()
		{
			_buttonBack.onClick.RemoveAllListeners();
		}

		public void RequestPlayerProfile(System.Guid playerId)
		{
			_uiPlayerProfileTab.RequestPlayerProfile(playerId);
		}
		
		private void OnBack()
		{
			_gui.GoBack();
			_gui.Close(gameObject);
		}
	}
}
