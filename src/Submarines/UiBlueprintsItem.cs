/*
 * Shows one blueprint tile: an icon chosen by blueprint type, a tier badge sprite and colour, and
 * an amount, and opens a localized message box when its description button is pressed. Awake fills
 * the dependency fields, but the setters resolve the blueprint module and sprite database from the
 * container again if those fields are still null. The string overload maps a type name to the
 * enum, calls the enum overload, and then writes its own amount over the count the enum overload
 * read from the blueprint module. The stored type and tier are exposed so a panel can find this
 * tile later.
 */
using UnityEngine;
using DraviBex.SharedLogic.Modules;
using UnityEngine.UI;
using TMPro;
using S;
using DraviBex.UI;
using DraviBex.Localization;

namespace Submarines
{
    public partial class UiBlueprintsItem : MonoBehaviour
    {
        [UnityDI.Dependency]
        private BlueprintModule _blueprintModule;
        [UnityDI.Dependency]
        private SpritesDatabase _spritesDatabase;
        [SerializeField]
        private System.Collections.Generic.List<BluprientIconType> _blueprintsIcon = new System.Collections.Generic.List<BluprientIconType>();
        [SerializeField]
        private System.Collections.Generic.List<Color> _tierColor = new System.Collections.Generic.List<Color>();
        [SerializeField]
        private Image _tierImage;
        [SerializeField]
        private Image _bgImage;
        [SerializeField]
        private Image _blueprintIcon;
        [SerializeField]
        private TextMeshProUGUI _blueprintCount;
        [SerializeField]
        private Button _descriptionButton;
        private SubmarineBlueprintType _type;
        private int tier;

        [System.Serializable]
        class BluprientIconType
        {
            public SubmarineBlueprintType type;
            public Sprite icon;
        }
        public SubmarineBlueprintType BlueprientType => _type;
        public int BlueprientTier => tier;

        void Awake()
        {
            // Fills the [UnityDI.Dependency] fields; the setters below fall back to Resolve when a
            // field is still null.
            UnityDI.ContainerHolder.Container.BuildUp(this);

            if (_descriptionButton != null)
            {
                _descriptionButton.onClick.AddListener(OnShowDescription);
            }
        }

        public void SetBlueprintView(string type, int tierCount, int amount)
        {
            SubmarineBlueprintType newType = SubmarineBlueprintType.None;
            // Any other string, including one that differs only in case, leaves the type as None.
            switch ( type )
            {
                case "Hull":
                    newType = SubmarineBlueprintType.Hull;
                    break;

                case "Engine":
                    newType = SubmarineBlueprintType.Engine;
                    break;

                case "MainWeapon":
                    newType = SubmarineBlueprintType.MainWeapon;
                    break;

                case "SecondWeapon":
                    newType = SubmarineBlueprintType.SecondWeapon;
                    break;
            }

            SetBlueprintView( newType, tierCount );
            // Runs after the enum overload, so the amount passed in replaces the count it read
            // from the blueprint module.
            SetBlueprintText( amount );
        }

        public void SetBlueprintView(SubmarineBlueprintType type, int tierCount)
        {
            _type = type;
            tier = tierCount;

            BluprientIconType blueprintIconType = _blueprintsIcon.Find(x => x.type == type);
            if (blueprintIconType != null)
            {
                SetBlueprintIcon(blueprintIconType.icon);
            }

            if (_blueprintModule == null)
            {
                _blueprintModule = UnityDI.ContainerHolder.Container.Resolve<BlueprintModule>();
            }

            // The count is the owned amount for this exact type and tier.
            SetBlueprintText(_blueprintModule.GetSubmarineBlueprintsAmount(_type, tier));
            SetTierBlueprint(tier);
        }

        public void SetTierBlueprint(int tier)
        {
            if(_tierImage == null)
            {
                return;
            }

            _tierImage.gameObject.SetActive(true);

            if ( _spritesDatabase == null )
            {
                _spritesDatabase = UnityDI.ContainerHolder.Container.Resolve<SpritesDatabase>();
            }

            // The sprite key is "rar_" followed by the tier number, so tier 3 reads "rar_3".
            _tierImage.sprite = _spritesDatabase.GetSprite("rar_" + tier);

            // Colours apply only when the list holds at least tier entries; tier 3 needs three
            // colours and reads index 2.
            if (_bgImage != null && _tierColor.Count >= tier)
            {
                _bgImage.color = _tierColor[tier - 1];
                _tierImage.color = _tierColor[tier - 1];
            }
        }

        public void SetBlueprintText(int count)
        {
            if (_blueprintCount != null)
            {
                _blueprintCount.text = count.ToString();
            }
        }

        public void SetBlueprintIcon(Sprite icon)
        {
            if (_blueprintIcon != null)
            {
                _blueprintIcon.sprite = icon;
            }
        }

        private void OnDestroy()
        {
            if (_descriptionButton != null)
            {
                // Removes every handler on the button, not only the one added in Awake.
                _descriptionButton.onClick.RemoveAllListeners();
            }
        }

        void OnShowDescription()
        {
            ILocalization localization = UnityDI.ContainerHolder.Container.Resolve<ILocalization>();

            // The caption key is the enum name and the description key is the enum name plus
            // "Blueprint", e.g. "EngineBlueprint", formatted with no arguments; the OK action is
            // empty.
            MessageBoxScreen.Show(
                new MessageBoxDef()
                {
                    Caption = localization.Get(_type.ToString()),
                    Description = string.Format(localization.Get($"{_type.ToString()}Blueprint"), new object[] { }),
                    ButtonALabel = localization.Get("OK"),
                    ButtonAAction = delegate
                    {
                        return;
                    }
                });
        }
    }
}
