/*
 * The profile screen for the local player. Enabling it hides the main screen, selects the profile
 * tab toggle and asks the tab for the local player's profile; disabling it shows the main screen
 * again as an overlay.
 */
using UI.Screens.main;
using DraviBex.UI;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIPlayerProfileScreen : MonoBehaviour
	{
		[Dependency]
		private Gui _gui;
		[Dependency]
		private DraviBex.ServerClientUtils.RequestQueue _requestQueue;
		[SerializeField]
		private UnityEngine.UI.Button _buttonBack;
		[SerializeField]
		private UnityEngine.UI.Toggle _uiPlayerProfileTabToggle;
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
			_uiPlayerProfileTabToggle.Select();
			_uiPlayerProfileTab.RequestPlayerProfile(_requestQueue.PlayerId);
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

		/// <summary>
		/// Steps the GUI history back, then closes this screen's object.
		/// </summary>
		private void OnBack()
		{
			_gui.GoBack();
			_gui.Close(gameObject);
		}
	}
}
