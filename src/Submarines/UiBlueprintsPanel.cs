/*
 * Builds one blueprint tile per tier and refreshes the tiles when an upgrade type is selected or a
 * blueprint arrives. The number of tiers is the highest Tier found among all submarine
 * definitions. SelectUpgrade assigns tiers 1, 2, 3… in tile order, so tile i shows tier i+1. The
 * blueprint subscription made in Awake is removed in OnDestroy.
 */
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using S;

namespace Submarines
{
    public partial class UiBlueprintsPanel : MonoBehaviour
    {
        [UnityDI.Dependency]
        private BlueprintModule _blueprintModule;
        [UnityDI.Dependency]
        private SubmarinesModule _submarinesModule;
        [UnityDI.Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [SerializeField]
        private UiBlueprintsItem _blueprintPrefub;
        [SerializeField]
        private Transform _content;
        private System.Collections.Generic.List<UiBlueprintsItem> _blueprints = new System.Collections.Generic.List<UiBlueprintsItem>();
        private int countBlueprintType;
        private SubmarineBlueprintType _type;

        void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            if (_blueprintPrefub != null)
            {
                _blueprintPrefub.gameObject.SetActive(false);
            }

            foreach (SubmarineDef def in _definitions.SubmarineDefs)
            {
                // countBlueprintType starts at 0, so definitions with tiers 1, 3 and 2 give three
                // tiles.
                countBlueprintType = Mathf.Max(countBlueprintType, def.Tier);
            }

            for (int i = 0; i < countBlueprintType; ++i)
            {
                // Clones must be activated explicitly because the prefab they copy was just
                // deactivated.
                var blueprint = Instantiate(_blueprintPrefub, _content);
                _blueprints.Add(blueprint);
                blueprint.gameObject.SetActive(true);
            }

            _blueprintModule.OnBlueprintAdded.Subscribe(OnBlueprintAdded);
        }

        void OnBlueprintAdded(SubmarineBlueprintType type, int amount)
        {
            SubmarineItem activeSubmarine = _submarinesModule.GetActiveSubmarine();
            SubmarineDef def = _definitions.SubmarineDefDict[activeSubmarine.ItemId]; 

                // Looks for the tile showing the active submarine's tier, but only while the
                // panel's stored selected type equals the added type; calling SetBlueprintView
                // again rereads the amount from the blueprint module.
                UiBlueprintsItem currentBlueprints = _blueprints.Find( x => x.BlueprientTier == def.Tier && _type == type ); 
            if(currentBlueprints != null)
            {
                currentBlueprints.SetBlueprintView( type, def.Tier );
            }
            
        }

        public void SelectUpgrade(SubmarineBlueprintType type)
        {
            _type = type;
            // Tiers start at 1 to match the tile colour lookup, which reads index tier minus one.
            int tier = 1;

            foreach(UiBlueprintsItem item in _blueprints)
            {
                item.SetBlueprintView( type, tier );
                tier++;
            }

        }

        private void OnDestroy()
        {
            _blueprintModule.OnBlueprintAdded.Unsubscribe(OnBlueprintAdded);
        }

    }
}
