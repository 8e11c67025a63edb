/*
 * Shows a countdown to the next daily reward in place of the quest list. On enable it refreshes
 * the daily reward module and pops the daily rewards screen when the refresh returns a non-zero
 * value. A coroutine then counts down once per second from the remaining time.
 */
using System;
using System.Collections;
using DraviBex.Localization;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public class UiQuestRewardScreen : UiQuestScreen
	{
		[SerializeField]
		private TextMeshProUGUI _time;

		[Dependency]
		protected ILocalization _localization;
		[Dependency]
		protected DailyRewardsConcreteModule _gameApi;

		[Dependency]
		private NotificationGui _notificationGui;

		/// <summary>
		/// Empty overrides skip the base quest screen setup, teardown and per-frame update.
		/// </summary>
		protected override void Awake()
		{
		}

		protected override void OnEnable()
		{
			ContainerHolder.Container.BuildUp(this);
			if (DraviBex.SharedLogicClient.SharedLogicCommand.DailyRewardModule.Refresh() > 0u)
			{
				this._notificationGui.Show<UiDailyRewards>();
			}
			this._time.text = "";
			if (gameObject.activeInHierarchy)
			{
				this.SetEndTime();
			}
		}

		protected override void OnDisable()
		{
			this.endTime = 0;
			StopAllCoroutines();
		}

		protected override void OnDestroy()
		{
		}

		protected override void UpdateScreen()
		{
		}

		public TimeSpan GetTimeForEnd(DateTime now)
		{
			if (this._gameApi == null)
			{
				this._gameApi = ContainerHolder.Container.Resolve<DailyRewardsConcreteModule>(null);
			}
			// The remaining time is 24 hours minus the ticks elapsed since the last claim. For
			// example, a claim 20 hours ago leaves 4 hours. After more than 24 hours the result is
			// negative, so no timer starts.
			return TimeSpan.FromHours(24.0) - new TimeSpan(now.Ticks - this._gameApi.LastClaimedTime);
		}

		private void SetTimeRerollText(int time)
		{
			TimeSpan timeSpan = TimeSpan.FromSeconds(time);
			// Hours come from TotalHours, so a value of 24 or more is shown in full instead of
			// wrapping.
			this._time.text = string.Format(this._localization.Get("DailyRewardTimer"), ((int)timeSpan.TotalHours).ToString("D2"), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
		}

		private void SetEndTime()
		{
			if (!gameObject.activeInHierarchy)
			{
				return;
			}
			if (_sharedTime == null)
			{
				_sharedTime = ContainerHolder.Container.Resolve<SharedTime>(null);
			}
			this.endTime = (int)this.GetTimeForEnd(_sharedTime.Now).TotalSeconds;
			if (this._timerCoroutine != null)
			{
				// A running timer is stopped first, so only one countdown ever writes the text.
				StopCoroutine(this._timerCoroutine);
			}
			if (this.endTime > 0)
			{
				this._timerCoroutine = StartCoroutine(this.UpdateTimeTextCorutine());
			}
		}

		private IEnumerator UpdateTimeTextCorutine()
		{
			// Counts down locally, one second per loop, without reading the shared time again.
			while (this.endTime > 0)
			{
				this.SetTimeRerollText(this.endTime);
				this.endTime--;
				yield return new WaitForSeconds(1f);
			}
			this._time.text = "";
			this._timerCoroutine = null;
		}

		private int endTime;
		private Coroutine _timerCoroutine;
	}
}
