/*
 * Shows a submarine's special ability icon and, on click, a message box with the ability's name
 * and description. SetUltInfo looks up the ship's ability in the definitions and derives a
 * percentage from its buff value. It then picks a sprite by the mechanic tag and stores the title
 * and description that OnClick later shows.
 */
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiUltItem: MonoBehaviour
    {
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [Dependency]
        private Definitions _definitionsOld;
        [SerializeField]
        private Button _button;
        [SerializeField]
        private Image _ultIcon;
        /// <summary>
        /// Set by SetUltInfo; OnClick shows nothing while either is null or empty.
        /// </summary>
        private string title;
        private string description;

        protected virtual void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _button.onClick.AddListener(OnClick);
        }

        void OnClick()
        {
            if (!string.IsNullOrEmpty(title) && !string.IsNullOrEmpty(description))
            {
                MessageBoxScreen.Show(new MessageBoxDef { Caption = title, Description = description, ButtonALabel = _localization.Get("OK") });
            }
        }

        public void SetUltInfo(SubmarineDef def)
        {
            _ultIcon.gameObject.SetActiveFast(true);
            var definition = _definitionsOld.GetShipDef(def.Id);
            var consumableModule = ContainerHolder.Container.Resolve<ConsumableModule>();
            // Ships without an ability hide the icon and return here.
            if (string.IsNullOrEmpty(definition.UltId))
            {
                _ultIcon.gameObject.SetActiveFast(false);
                return;
            }

            var ultDef = consumableModule.GetDef(definition.UltId);
            var buffDef = ContainerHolder.Container.Resolve<Definitions>()
                .ConsumableModuleBuffDefs.Find(a => a.ModuleId == ultDef.Id);

            float damageBonus = 0f;
            if (buffDef != null)
            {
                // A buff value of -0.15 gives 15, shown as "15"; no buff or a zero value leaves
                // the percent text empty.
                damageBonus = buffDef.Value * 100f;
                damageBonus = Mathf.Abs(damageBonus);
            }

            string ultPercent = damageBonus > 0f ? damageBonus.ToString() : string.Empty;

            if (_ultIcon)
            {
                var spriteName = ultDef.MechanicTag;
                // For the status-chance mechanic the sprite name comes from the buff's Param
                // instead; either way it is prefixed with "ult_".
                if (spriteName == "increase_status_chance") spriteName = buffDef.Param;
                spriteName = "ult_" + spriteName;
                _ultIcon.sprite = _spritesDatabase.GetSprite(spriteName);
            }

            title = _localization.Get("special_ability_header") + " " +
                    _localization.Get(definition.UltId + "_name");
            // The localized description receives the percent as argument 0 and the ability's Time
            // as argument 1.
            description =
                string.Format(_localization.Get(definition.UltId + "_desc"), ultPercent,
                    ultDef.Time);
        }

        void OnDestroy()
        {
            // Removes the click listener added in Awake.
            _button.onClick.RemoveAllListeners();
        }
    }
}
