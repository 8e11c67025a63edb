/*
 * Shows the rewards from an opened roulette pack, a soft-currency bonus, and a button to open
 * again priced in keys. SetData creates one view per reward under the container, then fills in the
 * bonus and the button. Whether the button opens again or shows a need-keys message is decided
 * once in SetData, by comparing the module's key count with the cost. A reward sound plays every
 * time the screen is enabled.
 */
using DarkTonic.MasterAudio;
using System.Collections.Generic;
using S;
using UnityDI;
using DraviBex.Chests;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiRoulettePackResultScreen : MonoBehaviour
    {
        [SerializeField]
        private string _drawStyle;
        [SerializeField]
        private Transform _container;
        [SerializeField]
        private UIPriceItem _bonusSoftText;
        [SerializeField]
        private UIColorButtonPrice _uiButton;

        public void OnEnable()
        {
            MasterAudio.PlaySound("reward_01");
        }

        /// <summary>
        /// Appends views without clearing the container, so a second call adds to the rewards
        /// already shown.
        /// </summary>
        public void SetData(List<ChestsRewardDef> rewards, int bonus, int cost, UnityAction openAction)
        {
            var rewardVisualizer = ContainerHolder.Container.Resolve<ChestsRewardVisualizer>();

            foreach (var reward in rewards)
            {
                var rewardView = rewardVisualizer.GetRewardView(reward, _drawStyle);
                rewardView.transform.SetParent(_container);
                // SetParent keeps world scale by default, so the local scale is reset to one after
                // reparenting.
                rewardView.transform.localScale = Vector3.one;
            }

            SetBonusSoft(bonus);
            SetButtonView(cost, openAction);
        }

        public void Close()
        {
            var gui = ContainerHolder.Container.Resolve<Gui>();
            gui.Close(gameObject);
        }

        private void SetBonusSoft(int bonus)
        {
            var priceDef = new PriceDef();
            priceDef.CurrencyAmount = bonus;
            priceDef.CurrencyType = MoneyType.Soft;
            _bonusSoftText.SetDef(priceDef);
        }

        private void SetButtonView(int cost, UnityAction action)
        {

            if (_uiButton == null)
            {
                return;
            }
            var priceDef = new PriceDef();
            priceDef.CurrencyAmount = cost;
            priceDef.CurrencyType = MoneyType.Keys;
            _uiButton.SetPrice(priceDef);
            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            var rouletteModule = ContainerHolder.Container.Resolve<SubmarineRouletteModule>();


            // The choice is made once when SetData runs. For example, with a cost of 10, holding
            // 10 keys enables the action and holding 9 shows the red need-key button.
            if (rouletteModule.Keys >= cost)
            {
                _uiButton.OnClickEvent = action;
                _uiButton.ColorButton = ButtonColor.Yellow;
                // The label starts with the literal number 10, followed by the localized text.
                _uiButton.Name = 10 + " " + localization.Get("OpenMoreButtonLabel");
            }
            else
            {
                _uiButton.OnClickEvent = OnInactiveBoxClick;
                _uiButton.ColorButton = ButtonColor.Red;
                // Here the label is given the key string itself, without a localization lookup.
                _uiButton.Name = "NeedKeyButtonLabel";
            }
        }
        
        /// <summary>
        /// Shows an informational dialog with only an OK button that does nothing.
        /// </summary>
        private void OnInactiveBoxClick()
        {
            var localization = ContainerHolder.Container.Resolve<ILocalization>();
            var gui = ContainerHolder.Container.Resolve<Gui>();

            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = localization.Get("NeedKeyRoulleteCaption"),
                Description = localization.Get("NeedKeyRoulleteDescription"),
                ButtonALabel = localization.Get("OK"),
                ButtonAAction = () =>
                {
                },
            });
        }
    }
}
