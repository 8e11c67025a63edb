/*
 * Drives the battle result screen. Start subscribes to the rewards panel's close event.
 * ShowResults reads the result from BattleResultsModule, sets a win or lose title, brings the
 * rewards view to the front and fills both the stats panel and the rewards panel. Closing the
 * rewards panel asks NotificationGui to close this screen, and the subscription is removed in
 * OnDestroy.
 */
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using S;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiBattleResultMenu : MonoBehaviour
	{
		[SerializeField]
		private TextMeshProUGUI _titlePanelText;
		[SerializeField]
		private TextMeshProUGUI _titlePanelTextBig;
		private ILocalization _localizationData;
		[SerializeField]
		private Material _winTextMesh;
		[SerializeField]
		private Material _loseTextMesh;
		[SerializeField]
		private Color _winColor = Color.white;
		[SerializeField]
		private Color _loseColor = Color.white;
		[SerializeField]
		private UiBattleRewardsPanel _rewardsPanel;
		[SerializeField]
		private UiBattleStatsMenu _resultsPanel;
		[SerializeField]
		private Coffee.UIExtensions.UIEffectCapturedImage _capture;
		private NotificationGui _notificationGui;
		[SerializeField]
		private CanvasGroup _rewardsCanvas;
		[SerializeField]
		private CanvasGroup _resultsCanvas;

		private void Start()
		{
			Init();
		}

		private void SetTitle(bool isWin)
		{
			// Without the main title nothing is set, including the big title, because it copies
			// the main title's text.
			if (_titlePanelText == null)
				return;
			_localizationData = ContainerHolder.Container.Resolve<ILocalization>();
			// The localized text, font material and color are all picked from the same win flag.
			_titlePanelText.text = _localizationData.Get(isWin ? "VictoryText" : "LoseText");
			_titlePanelText.fontSharedMaterial = isWin ? _winTextMesh : _loseTextMesh;
			_titlePanelText.color = isWin ? _winColor : _loseColor;
			if (_titlePanelTextBig == null)
				return;
			_titlePanelTextBig.text = _titlePanelText.text;
		}

		private void Init()
		{
			_rewardsPanel.OnClickClose += OnClose;
			_capture.gameObject.SetActiveFast(true);
		}

		private void OnClose()
		{
			// Resolved on the first close and reused for later ones.
			if (_notificationGui == null)
				_notificationGui = ContainerHolder.Container.Resolve<NotificationGui>();
			_notificationGui.Close(this);
		}

		private void OnDestroy()
		{
			_rewardsPanel.OnClickClose -= OnClose;
		}

		public void ShowResults()
		{
			var result = ContainerHolder.Container.Resolve<BattleResultsModule>().Result;
			// With no stored result, the screen keeps whatever it showed before.
			if (result == null)
				return;
			SetTitle(result.Win);
			// Alpha and raycast blocking are set together, so the hidden results canvas neither
			// shows nor catches clicks.
			_rewardsCanvas.alpha = 1;
			_rewardsCanvas.blocksRaycasts = true;
			_resultsCanvas.alpha = 0;
			_resultsCanvas.blocksRaycasts = false;
			if (_resultsPanel != null)
				_resultsPanel.Init(result);
			if (_rewardsPanel != null)
				_rewardsPanel.ShowRewards();
		}
	}
}
