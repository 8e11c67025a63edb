/*
 * Switches a roulette button between an active look and action and an inactive one. SetActiveView
 * replaces every click listener on this object's Button with one that calls the chosen action. It
 * then swaps the icon sprite, the background sprite, the gradient material, the back color and the
 * label key. Each visual element is skipped when its reference is missing. Callers can also set a
 * separate cost text.
 */
using DarkTonic.MasterAudio;
using System;
using S;
using UnityDI;
using DraviBex;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiRouletteButton : MonoBehaviour
    {
        [SerializeField]
        private Sprite _chestSprite;
        [SerializeField]
        private Sprite _lockSprite;
        [SerializeField]
        private Sprite _greenSprite;
        [SerializeField]
        private Sprite _redSprite;
        [SerializeField]
        private Image _iconButton;
        [SerializeField]
        private Image _backImageButton;
        [SerializeField]
        private Image _backButton;
        [SerializeField]
        private Image _gradient;
        [SerializeField]
        private Material _greenMaterial;
        [SerializeField]
        private Material _redMaterial;
        [SerializeField]
        private Color _greenColor;
        [SerializeField]
        private Color _redColor;
        /// <summary>
        /// Chooses the active label: "OpenButtonLabel" in the chest shop, "OpenMoreButtonLabel"
        /// elsewhere.
        /// </summary>
        [SerializeField]
        private bool _isChestShop;
        [SerializeField]
        private LocalizeTextmeshProUGUI _text;
        [SerializeField]
        private TextMeshProUGUI _costText;

        public void SetActiveView(bool active, Action activeAction, Action inactiveAction)
        {
            // Requires a Button on the same GameObject.
            var button = gameObject.GetComponent<Button>();
            // Clearing first means repeated calls leave only the listener added below.
            button.onClick.RemoveAllListeners();

            var buttonAction = active ? activeAction : inactiveAction;
            button.onClick.AddListener(() => buttonAction());

            SetIconButton(active);
            SetBackImageButton(active);
            SetColorButton(active);
            SetText(active);
        }

        private void OnDestroy()
        {
            gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
        }

        /// <summary>
        /// A missing target sprite leaves the current sprite in place rather than clearing it.
        /// </summary>
        private void SetIconButton(bool active)
        {
            var iconButtonTo = active ? _chestSprite : _lockSprite;

            if (_iconButton != null && iconButtonTo != null)
            {
                _iconButton.sprite = iconButtonTo;
            }
        }

        private void SetBackImageButton(bool active)
        {
            var backImageTo = active ? _greenSprite : _redSprite;

            if (_backImageButton != null && backImageTo != null)
            {
                _backImageButton.sprite = backImageTo;
            }

            // The gradient material follows the same active or inactive choice as the background
            // sprite.
            var backMaterialTo = active ? _greenMaterial : _redMaterial;
            if (_gradient != null && backMaterialTo != null)
            {
                _gradient.material = backMaterialTo;
            }
        }

        private void SetColorButton(bool active)
        {
            var colorBackTo = active ? _greenColor : _redColor;

            if (_backButton != null)
            {
                _backButton.color = colorBackTo;
            }
        }

        /// <summary>
        /// Sets a localization key, not display text. The localized text component resolves it.
        /// </summary>
        private void SetText(bool active)
        {
            var textButton = "";
            if (active)
            {
                textButton = _isChestShop ? "OpenButtonLabel" : "OpenMoreButtonLabel";
            }
            else
            {
                textButton = "NeedKeyButtonLabel";
            }

            if (_text != null)
            {
                _text.Key = textButton;
            }
        }

        public void SetCostText(string text)
        {
            if (_costText != null)
            {
                _costText.text = text;
            }
        }
    }
}
