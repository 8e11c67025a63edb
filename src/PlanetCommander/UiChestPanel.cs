/*
 * Opens the roulette screen from the chest button. While enabled, it checks every 0.25 seconds
 * whether the roulette ad cooldown has elapsed and a "freeChest" ad is ready. When that result
 * changes, it shows or hides the ad marker and rebuilds the label. Dependencies are injected
 * through the DI container in Awake.
 */
using TMPro;
using DraviBex.UI;
using UICore;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;
using DraviBex.SharedLogic.Adapters;
using DraviBex.SharedLogic.Module;
using UnityEngine.Events;
using System.Collections;
using Submarines;
using DraviBex.ConfigsHolder;
using DraviBex.ServerCommands;
using DraviBex.SharedLogic.Modules;
using DraviBex.Ads;
using CodeStage.AntiCheat.ObscuredTypes;

namespace PlanetCommander
{
	public partial class UiChestPanel : MonoBehaviour
	{
		[Dependency]
		private Gui _gui;
		[Dependency]
		private DraviBex.Localization.LocalizationData _localization;
		[Dependency]
		private RouletteEventsModule _rouletteEventsModule;
		[Dependency]
		private DraviBex.ServerClientUtils.SharedTime _sharedTime;
		[Dependency]
		private AdsManager _adsManager;
		[SerializeField]
		private Button _buttonChest;
		[SerializeField]
		private Image _markerAds;
		[SerializeField]
		private TextMeshProUGUI _textLabel;
		private bool isUpdate;

		protected virtual void Awake()
		{
			_buttonChest.onClick.AddListener(OnShowPirateBoxes);
			ContainerHolder.Container.BuildUp<UiChestPanel>(this);
			// isUpdate starts false, so the first check that finds the chest ready shows the
			// marker and sets the text; until a change or a locale switch, the marker and label
			// keep their scene state.
			isUpdate = false;
			_localization.OnChangeLocale += SetText;
		}

		protected virtual void OnDestroy()
		{
			_buttonChest.onClick.RemoveAllListeners();
			_localization.OnChangeLocale -= SetText;
		}

		private void OnEnable()
		{
			StartCoroutine(UpdateAttention());
		}

		private void OnDisable()
		{
			// Stops the polling loop and any pending checks; OnEnable starts a fresh loop.
			StopAllCoroutines();
		}

		private IEnumerator UpdateAttention()
        {
			var wait = new WaitForSeconds(0.25f);
            while (true)
            {
                yield return wait;
                // Each tick launches a separate coroutine, so a check that is waiting for the
                // module does not hold up the timer.
                StartCoroutine(CheckChestsAttention());
            }
		}

		public void OnShowPirateBoxes()
		{
			_gui.Show<UiRouletteScreen>(GuiScreenType.Screen, false);
		}

		private IEnumerator CheckChestsAttention()
        {
            // Waits in 0.1-second steps until injection has filled in the module.
            while (_rouletteEventsModule == null)
            {
				yield return new WaitForSeconds(0.1f);
            }
			var isAttention = _rouletteEventsModule.GetAdsCooldown(_sharedTime.Now).Ticks <= 0 &&
			    	  _adsManager.IsReady("freeChest");
			if (isAttention != isUpdate)
            {
				isUpdate = isAttention;
				_markerAds.gameObject.SetActive(isAttention);
				SetText();
            }
		}

        /// <summary>
        /// Also runs on every locale change. The title gets an inline TextMeshPro sprite prefix
        /// unless the cooldown is over and a "freeChest" ad is ready.
        /// </summary>
        private void SetText()
        {
			var text = _rouletteEventsModule.GetAdsCooldown(_sharedTime.Now).Ticks <= 0 &&
			    	  _adsManager.IsReady("freeChest") ? 
						   _localization.Get("hangar_title_chest") :
						   "<sprite index=25>" + _localization.Get("hangar_title_chest");
			_textLabel.text = text;
		}
	}
}
