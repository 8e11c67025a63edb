/*
 * Shows the quest event popup. SetData refreshes the event, picks the definition for the module's
 * current group index, and fills the titles, images, remaining time and reward text. Both buttons
 * play the hide animation, which slides the content up. One then only closes; the other closes and
 * opens the quests screen on its Weekly tab. Each SetData call adds one more listener to each
 * button, and Close removes them all, so SetData and Close are meant to alternate.
 */
using DG.Tweening;
using DraviBex.Quests;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.Utils;
using System;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiEventScreen  : MonoBehaviour
	{
		[Dependency]
		private Gui _gui;
		[Dependency]
		private NotificationGui _notificationGui;
		[Dependency]
		private DraviBex.SharedLogic.Definitions _def;
		[Dependency]
		private QuestEventsModule _questEvent;
		[Dependency]
		private DraviBex.Localization.ILocalization _localizationData;
		[Dependency]
		private SpritesDatabase _spritesDatabase;
		[Dependency]
		private DraviBex.ServerClientUtils.SharedTime _sharedTime;
		[SerializeField]
		private GameObject _capture;
		[SerializeField]
		private GameObject _content;
		[SerializeField]
		private Animator _captureAnim;
		[SerializeField]
		private TextMeshProUGUI _titleNameEvent;
		[SerializeField]
		private TextMeshProUGUI _nameEvent;
		[SerializeField]
		private TextMeshProUGUI _descriptionEvent;
		[SerializeField]
		private TextMeshProUGUI _titleDescriptionEvent;
		[SerializeField]
		private TextMeshProUGUI _rewardEvent;
		[SerializeField]
		private TextMeshProUGUI _timeEvent;
		[SerializeField]
		private Image _imageEvent;
		[SerializeField]
		private Image _iconEvent;
		[SerializeField]
		private Button _goButton;
		[SerializeField]
		private Button _closeButton;

		protected void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public void SetData()
		{
			// Refreshes the event state first, so the group index and remaining time read below
			// are current.
			SharedLogicCommand.QuestEventsModule.UpdateEvent();

			_capture.gameObject.SetActiveFast(true);
			QuestEventDef def = _def.QuestEventDefs.Find(a => a.EventIndex == _questEvent.GetQuestGroupfromIndex());
			// If no definition matches the index, the first one is shown; with an empty list this
			// index access throws.
			if (def == null)
				def = _def.QuestEventDefs[0];

			SetText(_titleNameEvent, _localizationData.Get("EventScreenTitle"));
			SetText(_nameEvent, _localizationData.Get(def.Name));
			SetText(_descriptionEvent, _localizationData.Get(def.Description));
			SetText(_titleDescriptionEvent, _localizationData.Get("EventScreenDescription"));
			SetImage(_imageEvent, _spritesDatabase.GetSprite(def.Icon));
			SetImage(_iconEvent, _spritesDatabase.GetSprite("icon_event"));
			// Fills the localized "remain" template's placeholder with the remaining time.
			// FormatAuto chooses between the short and long time templates.
			_timeEvent.text = string.Format(_localizationData.Get("QuestEventScreenRemain"), DraviBex.Utils.FormatTime.FormatAuto(_questEvent.RemainTime(_sharedTime.Now), _localizationData.Get("event_time_short"), _localizationData.Get("event_time_long")));
			_goButton.onClick.AddListener(OnClickButton);
			_closeButton.onClick.AddListener(OnClickClose);

			// If no chest matches, the reward text is left as it was.
			var chest = _def.PirateBoxChestDefs.Find(a => a.Id == def.ChestId);
			if (chest != null)
			{
				SetText(_rewardEvent, string.Format(_localizationData.Get("EventScrinReward"), _localizationData.Get(chest.Id)));
			}
		}
	
		protected void OnDestroy()
		{
		}

		protected void CloseAndGo()
		{
			Close();
			var quest = _gui.Show<QuestsTabsScreen>(GuiScreenType.Screen, false);
			// Selecting the tab waits until the end of the frame after the screen is shown.
			CoroutineUtil.WaitForEndFrame(quest, () => { quest.SelectTab("Weekly"); });
		}

		protected void Close()
		{
			_notificationGui.Close(this);
			_goButton.onClick.RemoveAllListeners();
			_closeButton.onClick.RemoveAllListeners();
		}

		protected void OnClickButton()
		{
			PlayHideAnim(CloseAndGo);
		}

		protected void OnClickClose()
		{
			PlayHideAnim(Close);
		}

		public void PlayHideAnim(Action callback)
		{
			// Sets the animator's close flag and moves the content to local Y 1000 over 0.2
			// seconds. The capture is hidden and the callback runs only when that tween completes.
			_captureAnim.SetBool("Close", true);
			_content.transform.DOLocalMoveY(1000, 0.2f, false).OnComplete(() =>
			{ 
				_capture.gameObject.SetActiveFast(false);
				callback();
			});
		}

		/// <summary>
		/// The set helpers ignore unassigned widgets; _timeEvent and the buttons above are used
		/// without such checks.
		/// </summary>
		protected void SetText(TextMeshProUGUI textObj, string str)
		{
			if (textObj != null)
			{
				textObj.text = str;
			}
		}

		protected void SetImage(Image imageObj, Sprite sprite)
		{
			if (imageObj != null)
			{
				imageObj.sprite = sprite;
			}
		}
	}
}
