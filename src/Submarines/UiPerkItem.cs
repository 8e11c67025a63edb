/*
 * Displays one perk: an icon taken from the sprite database by perk id, and a comma-joined list of
 * stat bonuses that is also shown in a message box on click. OnClick reads the id and lines stored
 * by SetData, so SetData must run first. A stat produces a line only when its multiplier is above
 * 1.0.
 */
using UnityEngine;
using DraviBex.SharedLogic.Modules;
using TMPro;
using DraviBex.Localization;
using DraviBex.UI;

namespace Submarines
{
    public partial class UiPerkItem : MonoBehaviour
    {
        [UnityDI.Dependency]
        private ILocalization _localization;
        [UnityDI.Dependency]
        private SpritesDatabase _spritesDatabase;
        [SerializeField]
        private UnityEngine.UI.Button _button;
        [SerializeField]
        private UnityEngine.UI.Image _icon;
        [SerializeField]
        private TextMeshProUGUI _descriptionText;
        private string _perkId;
        private System.Collections.Generic.List<string> _description = new System.Collections.Generic.List<string>();

        public string PerkId => _perkId;

        void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            if (_button != null)
            {
                _button.onClick.AddListener(OnClick);
            }
        }

        public void SetData(DraviBex.SharedLogic.Modules.PerkDefShort perkDefShort)
        {
            _perkId = perkDefShort.Id;
            // Cleared so that a pooled item reused for another perk does not keep the previous
            // perk's lines.
            _description.Clear();

            if (perkDefShort.Value1 > 1.0f)
            {
                // Converts the multiplier to a percentage bonus: 1.25 gives RoundToInt(25) = 25,
                // shown as "+25% " followed by the localized stat name.
                _description.Add(string.Format("+{0}% {1}", Mathf.RoundToInt((perkDefShort.Value1 - 1.0f) * 100), _localization.Get(perkDefShort.Stat1)));
            }

            if (perkDefShort.Value2 > 1.0f)
            {
                _description.Add(string.Format("+{0}% {1}", Mathf.RoundToInt((perkDefShort.Value2 - 1.0f) * 100), _localization.Get(perkDefShort.Stat2)));
            }

            _icon.sprite = _spritesDatabase.GetSprite(perkDefShort.Id);

            if (_descriptionText != null)
            {
                // Lines are joined with a comma and no space; a perk with no multiplier above 1.0
                // gets empty text.
                _descriptionText.text = string.Join(",", _description.ToArray());
            }
        }

        public void OnClick()
        {
            MessageBoxScreen.Show(
                new MessageBoxDef()
                {
                    Caption = _localization.Get(_perkId),
                    Description = string.Join(",", _description.ToArray()),
                    ButtonALabel = _localization.Get("OK"),
                    ButtonAAction = delegate
                    {
                        return;
                    }
                });
        }

        public void OnDestroy()
        {
            if (_button != null)
            {
                // Clears every handler on the button, including the one added in Awake.
                _button.onClick.RemoveAllListeners();
            }
        }
    }
}
