/*
 * Shows the perks granted to the active submarine and lets the player pick one. SetData injects
 * dependencies, fills the title, description and level texts, and creates one UiPerkItem copy per
 * granted perk id. OnPerkItemChoosed sends the chosen perk with the serial id stored by SetData,
 * so SetData must run first.
 */
using DraviBex;
using DraviBex.SharedLogic;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using DraviBex.Utils;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public partial class UiChoosePerkPanel : MonoBehaviour
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private DraviBex.SharedLogic.Modules.SubmarinesModule _submarinesModule;
        [SerializeField]
        private TMPro.TextMeshProUGUI _titleText;
        [SerializeField]
        private TMPro.TextMeshProUGUI _descriptionText;
        [SerializeField]
        private TMPro.TextMeshProUGUI _levelText;
        [SerializeField]
        private UiPerkItem _perkItemPrefab;
        [SerializeField]
        private Transform _perksTransform;
        [SerializeField]
        private Coffee.UIExtensions.UIEffectCapturedImage _capture;
        private int _serialId;

        public void SetData(int serialId, string[] grantedPerks)
        {
            // Fills the [Dependency] fields; every later line in SetData reads them.
            ContainerHolder.Container.BuildUp(this);
            _serialId = serialId;
            _titleText.text = _localization.Get("PerksTitle");
            var submarine = _submarinesModule.GetActiveSubmarine();
            var submarineLocid = _definitions.SubmarineDefDict[submarine.ItemId].Id;
            // The {0} slot gets the localized ship name looked up under "Ships/" plus the
            // definition id, and the {1} slot gets the submarine's level.
            _descriptionText.text = string.Format(_localization.Get("PerksDescription"), _localization.Get("Ships/" + submarineLocid),_submarinesModule.SubmarineLevel(submarine));
            _levelText.text = _submarinesModule.SubmarineLevel(submarine).ToString();

            // With no granted perks the texts are still filled, but the panel closes at once and
            // no items are created.
            if (grantedPerks.Length == 0)
            {
                _gui.Close(this.gameObject);
                return;
            }

            foreach (var grantedPerk in grantedPerks)
            {
                var perk = Instantiate(_perkItemPrefab, _perksTransform);
                // Each id must be a key of PerkDefShortDict, or the lookup throws partway through
                // the loop.
                var perkDef = _definitions.PerkDefShortDict[grantedPerk];
                perk.SetData(perkDef);
            }

            // The template is switched off only after the copies are made, so each copy keeps the
            // active state the template had when it was cloned.
            _perkItemPrefab.gameObject.SetActive(false);
            _capture.gameObject.SetActiveFast(true);
        }

        public void OnPerkItemChoosed(UiPerkItem item)
        {
           SharedLogicCommand.PerksModule.ChoosePerk(_serialId, item.PerkId);
            _gui.Close(this.gameObject);
        }
    }
}
