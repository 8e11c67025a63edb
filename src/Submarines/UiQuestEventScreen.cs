/*
 * Drives the weekly quest event screen. It shows the event's quest list with progress, or a claim
 * panel once the event is complete, or a done view after the reward is claimed. Rebuild picks the
 * layout from the quest event state, and SetInfo resolves the event definition, chest icons and
 * reward box. Claiming opens the box through shared logic. A coroutine then feeds each reward
 * index to an instantiated roulette and waits for its scroll callback before moving to the next.
 * Roulette state changes toggle the surrounding panels, and closing the roulette rebuilds the
 * screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraviBex.Quests;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DraviBex.Utils;
using S;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Submarines
{
	public class UiQuestEventScreen : UiQuestScreen
	{
		[Header("Event")]
		[SerializeField]
		protected TextMeshProUGUI _remainTime;
		[SerializeField]
		protected TextMeshProUGUI _name;
		[SerializeField]
		protected TextMeshProUGUI _progresValue;
		[SerializeField]
		protected Image _progressImage;
		[SerializeField]
		protected Image _chestIcon;
		[SerializeField]
		protected Image _bigChestIcon;
		[SerializeField]
		private RectTransform _scrollView;
		[SerializeField]
		private RectTransform _rewardPanel;
		[SerializeField]
		private RectTransform _progressPanel;
		[SerializeField]
		private RectTransform _namePanel;

		[Header("Event Done")]
		[SerializeField]
		private RectTransform _eventDoneView;
		[SerializeField]
		private TextMeshProUGUI _nextEventTime;
		[SerializeField]
		private TextMeshProUGUI _eventName;
		[SerializeField]
		private TextMeshProUGUI _progressEvent;

		[Dependency]
		protected SubmarineQuestEvents _questEvent;
		[Dependency]
		protected Definitions _def;
		[Dependency]
		protected SpritesDatabase _spritesDatabase;
		[Dependency]
		private SubmarineRouletteModule _concreteRouletteModule;

		[Header("Debug")]
		[SerializeField]
		protected InputField _inputType;

		[SerializeField]
		protected InputField _inputDelta;

		[Header("Roulette")]
		[SerializeField]
		protected UiSubmarineRouletteMechanic _roulette;
		[SerializeField]
		protected Transform _rouletteContainer;
		[SerializeField]
		private RectTransform _questWeekly;
		[SerializeField]
		private RectTransform _buttonsPanel;
		[SerializeField]
		private RectTransform _bg;

		/// <summary>
		/// Reward box for the current event, set by SetInfo and opened by OpenBox.
		/// </summary>
		private PirateBoxChestDef _box;
		/// <summary>
		/// Cleared before each roulette spin and set by OnScrollFinished. GenerateScroll polls it
		/// to know when to spin again.
		/// </summary>
		private bool _isRewardClaimed;

		protected override void Awake()
		{
			base.Awake();
			ContainerHolder.Container.BuildUp(this);
			// The reward button opens the event box instead of running the base quest reward
			// behaviour.
			this._rewardButton.OnClickEvent = new UnityAction(this.OpenBox);
			this.InitRoulette();
			this._roulette.SetState(ChestShopState.Offers);
		}

		private void InitRoulette()
		{
			// Replaces the prefab reference with a live instance under the container, so later
			// calls act on the instance.
			this._roulette = UnityEngine.Object.Instantiate<UiSubmarineRouletteMechanic>(this._roulette, this._rouletteContainer);
			this._roulette.OnClose += this.OnClose;
			this._roulette.OnSetState += this.OnSetState;
		}

		protected override void Rebuild()
		{
			ContainerHolder.Container.BuildUp(this);
			this.SetInfo();
			// Three layouts: incomplete shows quests and progress, complete but unclaimed shows
			// the claim panel, and claimed shows only the done view.
			if (this._questEvent.IsComplitedEvent())
			{
				if (!this._questEvent.IsCliamReward)
				{
					_eventDoneView.gameObject.SetActive(false);
					_scrollView.gameObject.SetActive(false);

					_progressPanel.gameObject.SetActive(false);
					_namePanel.gameObject.SetActive(true);
					_rewardPanel.gameObject.SetActive(true);
					_rewardButton.Enable();
				}
				else
				{
					_eventDoneView.gameObject.SetActive(true);
					_scrollView.gameObject.SetActive(false);
					_progressPanel.gameObject.SetActive(false);
					_namePanel.gameObject.SetActive(false);
					_rewardPanel.gameObject.SetActive(false);
					_rewardButton.Disable();
				}
			}
			else
			{
				_eventDoneView.gameObject.SetActive(false);
				_scrollView.gameObject.SetActive(true);
				_namePanel.gameObject.SetActive(true);
				_progressPanel.gameObject.SetActive(true);
				_rewardPanel.gameObject.SetActive(false);
				_rewardButton.Disable();
				this.CreateQuest();
			}
			if (_buttons != null)
			{
				// Refreshes the attention marker on the quest class buttons with the count of
				// completed quests.
				_buttons.SetAttenton(_questClass, _questModule.CompletedQuestsForClass(_questClass));
			}
		}

		private void CreateQuest()
		{
			base.ClearQuest();
			QuestState[] questStates = _questModule.QuestStates();
			int activeCount = 0;
			for (int i = 0; i < questStates.Length; i++)
			{
				// States with no matching definition are logged and skipped rather than shown.
				if (!_questDefsDictionary.ContainsKey(questStates[i].Id))
				{
					Debug.LogError("Not found quest def: " + questStates[i].Id);
					continue;
				}
				string questClass = this._questDefsDictionary[questStates[i].Id].QuestClass;
				if (_questClass == questClass)
				{
					QuestDef questDef = this._questDefsDictionary[questStates[i].Id];
					// A quest is hidden only when it is completed, its reward has been used, and
					// it is not marked always visible.
					if (questDef.AlwaysVisible || !questStates[i].CompleteRegistred || !questStates[i].RevenueUsed)
					{
						GameObject questFromPool = base.GetQuestFromPool();
						Quest quest = questFromPool.GetComponent<Quest>();
						_activeQuest.Add(questFromPool);
						// Completed quests move to the top of the list, and others go to the
						// bottom in state order.
						if (questStates[i].CompleteRegistred)
						{
							questFromPool.transform.SetAsFirstSibling();
						}
						else
						{
							questFromPool.transform.SetAsLastSibling();
						}
						quest.Init(questDef);
						activeCount++;
						questFromPool.SetActive(true);
					}
				}
			}
			if (_noQuestsAvailable != null)
			{
				// Shows the empty-list placeholder when no quest of this class was shown.
				_noQuestsAvailable.SetActive(activeCount == 0);
			}
		}

		protected override void UpdateScreen()
		{
			if (_remainTime != null)
			{
				_remainTime.text = string.Format(_localizationData.Get("QuestEventScreenRemain"), FormatTime.FormatAuto(_questEvent.RemainTime(_sharedTime.Now), _localizationData.Get("offers_time_short"), _localizationData.Get("offers_time_long")));
				_nextEventTime.text = this._remainTime.text;
				// When the saved week index no longer matches the current week, the event is asked
				// to update itself, once on each refresh until they match.
				if (_questEvent.SavedWeekIndex != _questEvent.GetWeekIndex(_sharedTime.Now))
				{
					DraviBex.SharedLogicClient.SharedLogicCommand.QuestEventsModule.UpdateEvent();
				}
			}
		}

		protected void SetInfo()
		{
			// Falls back to the first event definition when none matches the current group index.
			QuestEventDef questEventDef = _def.QuestEventDefs.Find((QuestEventDef a) => a.EventIndex == this._questEvent.GetQuestGroupfromIndex());
			if (questEventDef == null)
			{
				questEventDef = _def.QuestEventDefs[0];
			}
			this.SetEventName(questEventDef);
			this.SetProgressEvent();
			this.SetChestIcon(questEventDef);
			this._box = _questEvent.GetEventBox(questEventDef);
		}

		protected void SetEventName(QuestEventDef def)
		{
			if (_name == null)
			{
				return;
			}
			if (def != null)
			{
				_name.text = _localizationData.Get(def.Name);
				this._eventName.text = this._name.text;
			}
		}

		protected void SetProgressEvent()
		{
			if (_progresValue == null)
			{
				return;
			}
			_progresValue.text = string.Format(_localizationData.Get("QuestEventProgressScreen"), _questEvent.GetEventQuestCountComplited(), _questEvent.GetEventQuestCount());
			if (_progressImage == null)
			{
				return;
			}
			// Fill is completed over total as a float. For example, 3 of 10 quests gives 0.3.
			this._progressImage.fillAmount = (float)_questEvent.GetEventQuestCountComplited() / (float)_questEvent.GetEventQuestCount();
			this._progressEvent.text = $"{_questEvent.GetEventQuestCountComplited()}/{_questEvent.GetEventQuestCount()}";
		}

		protected void SetChestIcon(QuestEventDef def)
		{
			if (this._chestIcon == null)
			{
				return;
			}
			PirateBoxChestDef pirateBoxChestDef = this._def.PirateBoxChestDefs.Find((PirateBoxChestDef a) => a.Id == def.ChestId);
			if (pirateBoxChestDef != null)
			{
				this._chestIcon.sprite = _spritesDatabase.GetSprite(pirateBoxChestDef.Name);
			}
			if (this._bigChestIcon != null)
			{
				// Reuses the chest found above for the large icon.
				this._bigChestIcon.sprite = _spritesDatabase.GetSprite(pirateBoxChestDef.Name);
			}
		}

		private void OpenBox()
		{
			// Without a resolved event box, this fixed box id is opened.
			string boxId = (this._box != null) ? this._box.Id : "piratebox_advanced";
			PirateBoxResult pirateBoxResult = this.OpenRouletteBox(boxId);
			// A null result means the box did not open, so no roulette is started.
			if (pirateBoxResult == null)
			{
				return;
			}
			if (this._roulette == null)
			{
				this.InitRoulette();
			}
			this._roulette.SetState(ChestShopState.ScrollInProgress);
			base.StartCoroutine(this.GenerateScroll(pirateBoxResult));
		}

		private IEnumerator GenerateScroll(PirateBoxResult boxContent)
		{
			int i = 0;
			while (i < boxContent.RewardIndices.Count)
			{
				// Subscribed once per reward. OnScrollFinished unsubscribes, so handlers never
				// stack up.
				this._roulette.ScrollFinished += this.OnScrollFinished;
				this._isRewardClaimed = false;
				int index = boxContent.RewardIndices[i];
				// The bait rewards are inserted at the winning index, which pushes the winner past
				// them. For example, with 5 possible rewards, 2 baits and index 3, the baits take
				// slots 3 and 4 and the winner lands at slot 5.
				List<ChestsRewardDef> rewards = new List<ChestsRewardDef>();
				rewards.AddRange(boxContent.PossibleRewards);
				rewards.InsertRange(index, boxContent.BaitRewards);
				index += boxContent.BaitRewards.Count;
				this._roulette.GenerateRewardItems(rewards, index);
				// Waits a frame at a time until the spin for this reward has finished.
				while (!this._isRewardClaimed)
				{
					yield return null;
				}
				i++;
			}
		}

		/// <summary>
		/// Shows the reward the roulette landed on, releases the wait in GenerateScroll, enables
		/// closing and hides the ads button.
		/// </summary>
		private void OnScrollFinished(ChestsRewardDef rewardDef)
		{
			this._roulette.ScrollFinished -= this.OnScrollFinished;
			this._roulette.SetFinalReward(rewardDef);
			this._isRewardClaimed = true;
			this._roulette.SetCloseButtonState(true);
			this._roulette.SetAdsButtonActive(false);
		}

		private PirateBoxResult OpenRouletteBox(string boxId)
		{
			PirateBoxResult pirateBoxResult = DraviBex.SharedLogicClient.SharedLogicCommand.RouletteModule.OpenBoxTyped(boxId, "Quest");
			if (pirateBoxResult == null)
			{
				return null;
			}
			// The claim is recorded only after the box has opened. The chest-opening quest counter
			// is then advanced by one.
			DraviBex.SharedLogicClient.SharedLogicCommand.SubmarineQuestEvents.EventRewardClaimed();
			this._roulette.SetBonusSoft(pirateBoxResult.BonusSoft);
			this._roulette.SetChestType(boxId, "Level UP");
			DraviBex.SharedLogicClient.SharedLogicCommand.QuestModule.IncrementQuestByTypeSL("open_chests", 1);
			return pirateBoxResult;
		}

		private void OnSetState(ChestShopState state)
		{
			// Only the Offers state shows the weekly quests, buttons and background. Every other
			// state hides them while the roulette is in front.
			switch (state)
			{
			case ChestShopState.Offers:
				this._questWeekly.gameObject.SetActive(true);
				this._buttonsPanel.gameObject.SetActive(true);
				this._bg.gameObject.SetActive(true);
				return;
			case ChestShopState.ScrollInProgress:
				this._questWeekly.gameObject.SetActive(false);
				this._buttonsPanel.gameObject.SetActive(false);
				this._bg.gameObject.SetActive(false);
				return;
			case ChestShopState.ScrollCompleted:
				this._questWeekly.gameObject.SetActive(false);
				this._buttonsPanel.gameObject.SetActive(false);
				this._bg.gameObject.SetActive(false);
				return;
			default:
				this._questWeekly.gameObject.SetActive(false);
				this._buttonsPanel.gameObject.SetActive(false);
				this._bg.gameObject.SetActive(false);
				return;
			}
		}

		/// <summary>
		/// Rebuild shows the done view once the claim is registered, and the roulette returns to
		/// its idle Offers state.
		/// </summary>
		private void OnClose()
		{
			this.Rebuild();
			this._roulette.SetState(ChestShopState.Offers);
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			this._roulette.OnClose -= this.OnClose;
			this._roulette.OnSetState -= this.OnSetState;
		}

		/// <summary>
		/// Debug helper that advances quests of the typed type by the typed amount. The amount
		/// field must hold an integer, or int.Parse throws.
		/// </summary>
		public void Button()
		{
			string questType = this._inputType.text;
			int count = int.Parse(this._inputDelta.text);
			DraviBex.SharedLogicClient.SharedLogicCommand.QuestModule.IncrementQuestByTypeSL(questType, count);
		}
	}
}
