/*
 * Shows one energy type as a current/max counter with a countdown to the next refill, and offers a
 * paid full restore once energy runs out. OnEnable reads the amounts from the energy module and,
 * when energy is not full, starts a once-per-second coroutine. That coroutine counts down locally
 * and asks the module again whenever the countdown passes zero. The restore button opens a
 * confirmation box; confirming checks the price against the money module and then either buys full
 * energy through a shared-logic command or shows a not-enough-money box. currEnergy and maxEnergy
 * are the cached state every display helper reads, so they must be refreshed before those helpers
 * run.
 */
using System;
using System.Collections;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UIEnergy : MonoBehaviour
    {
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [Dependency]
        private EnergyModule _energyModule;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private DraviBex.ServerClientUtils.SharedTime _sharedTime;
        [SerializeField]
        private S.EnergyType _energyType;
        [SerializeField]
        private Button _boatRestoreButton;
        [SerializeField]
        private TextMeshProUGUI _EnergyCountText;
        [SerializeField]
        private TextMeshProUGUI _timeToRestoreNextEnergyText;
        [SerializeField]
        private Image _timeIcon;
        /// <summary>
        /// Counter text color while energy is below max; changeColor below replaces it exactly when
        /// current equals max.
        /// </summary>
        [SerializeField]
        private Color defaultColor;
        [SerializeField]
        private Color changeColor;
        /// <summary>
        /// Cached amounts read by SetRestoreButton, SetRestoreTime and the coroutine; refreshed
        /// from the energy module in OnEnable, in RestoreFullEnergy and when the countdown passes
        /// zero.
        /// </summary>
        private int currEnergy;
        private int maxEnergy;
        /// <summary>
        /// Span to the next refill, stored in OnEnable and read once by the coroutine to seed its
        /// local countdown.
        /// </summary>
        private TimeSpan timeRepair;

        protected void Awake()
        {
            // Dependency fields are filled here, before the button is wired, since the click path
            // needs the localization and energy modules.
            ContainerHolder.Container.BuildUp(this);

            if (_boatRestoreButton == null)
            {
                return;
            }

            // Runtime listeners are cleared first so a click leads only to OnButtonClick.
            _boatRestoreButton.onClick.RemoveAllListeners();
            _boatRestoreButton.onClick.AddListener(OnButtonClick);
        }

        void OnButtonClick()
        {
            PriceDef price = GetRepairPrice();
            // The localized description receives the price amount and the localized currency name
            // as format arguments 0 and 1; OK runs the purchase path and Cancel does nothing.
            var def = new MessageBoxDef
            {
                Caption = _localization.Get("energy_restore_caption"),
                Description = string.Format(_localization.Get("energy_restore_description"), price.CurrencyAmount,
                    _localization.Get(price.CurrencyType.ToString())),
                ButtonALabel = _localization.Get("OK"),
                ButtonAAction = () => { OnTryToResetFatigue(); },
                ButtonBLabel = _localization.Get("CANCEL"),
                ButtonBAction = () => { }
            };
            MessageBoxScreen.Show(def);
        }

        protected void OnDisable()
        {
            if (_boatRestoreButton != null)
            {
                // Hiding the button and stopping the countdown pairs with OnEnable, which
                // recomputes both from scratch when the panel shows again.
                _boatRestoreButton.gameObject.SetActive(false);
            }
            StopAllCoroutines();
        }

        protected void OnDestroy()
        {
            if (_boatRestoreButton != null)
            {
                _boatRestoreButton.onClick.RemoveAllListeners();
            }
        }

        private PriceDef GetRepairPrice()
        {
            return _energyModule.GetRestorePriceForType(_energyType);
        }

        private void OnTryToResetFatigue()
        {
            // The price is read again at confirmation time rather than reused from the dialog, so
            // the money check uses the module's current price.
            PriceDef priceDef = GetRepairPrice();

            if (_moneyModule.EnoughMoney(priceDef))
            {
                RestoreFullEnergy();
            }
            else
            {
                // OnButtonClick is handed to the not-enough-money box as its callback.
                MessageBoxScreen.ShowNotEnoughMoney(priceDef, OnButtonClick);
            }

            return;
        }

        private void RestoreFullEnergy()
        {
            // The countdown is stopped because energy is full after the purchase, so nothing is
            // left to count down.
            StopAllCoroutines();
            // The purchase is stamped with the shared clock's ticks, the same clock used for every
            // amount query here.
            SharedLogicCommand.EnergyModule.BuyFullEnergy(_energyType, _sharedTime.Now.Ticks);
            // currEnergy is read back from the module so button and timer visibility follow the
            // module's state, while the counter itself is drawn as max/max.
            currEnergy = _energyModule.GetCurrentAmount(_energyType, _sharedTime.Now);
            maxEnergy = _energyModule.MaxEnergy(_energyType);
            SetEnergyText(maxEnergy, maxEnergy);
            SetRestoreButton();
            SetRestoreTime();
        }

        private void OnEnable()
        {
            currEnergy = _energyModule.GetCurrentAmount(_energyType, _sharedTime.Now);
            maxEnergy = _energyModule.MaxEnergy(_energyType);
            SetEnergyText(currEnergy, maxEnergy);
            SetRestoreButton();
            SetRestoreTime();

            // A countdown runs only while energy is below max; at full energy SetRestoreTime has
            // already hidden the timer.
            if (currEnergy < maxEnergy)
            {
                timeRepair = _energyModule.SpanToNextRefill(_energyType, _sharedTime.Now);
                StartCoroutine(UpdateTimeTextCorutine());
            }
        }


        /// <summary>
        /// Counts the refill time down locally by one second per pass instead of asking the module
        /// every tick. Once seconds drops below zero the module is asked again. If energy is still
        /// not full, a fresh span restarts the countdown; if it is full, the loop draws one last
        /// time and ends. Example: a 2.5 s span shows 2.5, 1.5 and 0.5, and then -0.5 triggers the
        /// new query.
        /// </summary>
        private IEnumerator UpdateTimeTextCorutine()
        {
            bool needUpdate = true;
            double seconds = timeRepair.TotalSeconds;
            while (needUpdate)
            {
                if (seconds < 0)
                {
                    currEnergy = _energyModule.GetCurrentAmount(_energyType, _sharedTime.Now);
                    maxEnergy = _energyModule.MaxEnergy(_energyType);
                    if (currEnergy < maxEnergy)
                    {
                        timeRepair = _energyModule.SpanToNextRefill(_energyType, _sharedTime.Now);
                        seconds = timeRepair.TotalSeconds;
                    }
                    else
                    {
                        needUpdate = false;
                    }
                }

                // Every pass redraws the counter, the timer and both visibility flags, so a refill
                // found by the new query reaches the UI in the same pass.
                SetEnergyText(currEnergy, maxEnergy);
                SetTimeRestoreText(seconds);
                SetRestoreTime();
                SetRestoreButton();
                seconds--;
                // WaitForSeconds uses scaled game time, so the countdown follows Time.timeScale.
                yield return new WaitForSeconds(1f);
            }
        }

        private void SetEnergyText(int currentEnergy, int maxEnergy)
        {
            // Example: 3 of 5 gives "3/5".
            _EnergyCountText.text = string.Format("{0}/{1}", currentEnergy, maxEnergy);
            _EnergyCountText.color = CurrentColor(currentEnergy, maxEnergy);
        }

        private void SetTimeRestoreText(double totalSeconds)
        {
            // Only hours, minutes and seconds are printed, so days are dropped and fractions
            // truncated: 3725.4 s shows as 01:02:05.
            TimeSpan timeSpan = TimeSpan.FromSeconds(totalSeconds);
            if (_timeToRestoreNextEnergyText == null)
            {
                return;
            }

            _timeToRestoreNextEnergyText.text = timeSpan.Hours.ToString("D2") + ":" + timeSpan.Minutes.ToString("D2") +
                                                ":" + timeSpan.Seconds.ToString("D2");
        }

        private void SetRestoreButton()
        {
            if (_boatRestoreButton == null)
            {
                return;
            }

            // The restore button appears only when energy is at zero or below, not merely below
            // max.
            _boatRestoreButton.gameObject.SetActive(currEnergy <= 0);
        }

        private void SetRestoreTime()
        {
            if (_timeToRestoreNextEnergyText == null)
            {
                return;
            }

            // The timer text and its icon share one rule: they are shown only while energy is
            // below max.
            _timeToRestoreNextEnergyText.gameObject.SetActive(currEnergy < maxEnergy);
            _timeIcon.gameObject.SetActive(currEnergy < maxEnergy);
        }

        /// <summary>
        /// Returns changeColor only when the counter is exactly full, as in 5/5; 4/5 keeps
        /// defaultColor.
        /// </summary>
        private Color CurrentColor(int value, int maxValue)
        {
            Color color = defaultColor;
            if (value == maxValue)
            {
                color = changeColor;
            }

            return color;
        }    
    }
}
