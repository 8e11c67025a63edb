/*
 * Rebuilds a row of emblem tiles from a reward list. The existing children of the content
 * transform are destroyed first. Then one consumable-item tile is spawned for each reward whose
 * item type is "emblem", filled from that module's definition and from the sprite database.
 * Rewards of any other type are skipped.
 */
using System.Collections.Generic;
using DG.Tweening;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using UnityDI;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiLeagueRewardEmblemItem : MonoBehaviour
    {
        [SerializeField]
        private Transform _content;
        [SerializeField]
        private UiConsumableItem _emblemPrefub;
        [SerializeField]
        private TMPro.TextMeshProUGUI _titleText;

        public void SetRewardStateEmblem(List<ChestsRewardDef> rewards)
        {
            // Destroy is deferred to the end of the frame, so childCount does not shrink during
            // this loop and every old child is reached by index.
            for (int i = 0; i < _content.childCount; i++)
            {
                Destroy(_content.GetChild(i).gameObject);
            }
            
            foreach (var reward in rewards)
            {
                if (reward.ItemType == "emblem")
                {
                    AddEmblem(reward.ItemId, reward.Amount);
                }
            }
        }
        
        private UiConsumableItem AddEmblem(string itemId, int amount)
        {
            var item = Instantiate(_emblemPrefub, _content);
            item.Selected = false;
            item.SlotType = ModuleSlotType.None;
            // The dictionary indexer throws if the item id has no consumable module definition.
            var moduleDef = ContainerHolder.Container.Resolve<Definitions>().ConsumableModuleDefDict[itemId];
            // State and the sprite name both come from SlotType, which was set to None just above,
            // so that assignment must come first.
            var data = new ConsumableItemRenderData
            {
                ItemId = moduleDef.Id,
                State = UiConsumableItem.GetStateByModuleType(item.SlotType),
                Amount = amount,
                Tier = moduleDef.Tier,
                Faction = moduleDef.Faction,
                Icon = ContainerHolder.Container.Resolve<SpritesDatabase>().GetSprite(UiConsumableItem.GetSpriteName(moduleDef.Id, item.SlotType)),
                Loaded = false,
                Uncompatible = false,
            };

            item.SetData(data);
            return item;
        }

        private void SetTitleText(string title)
        {
            // An unassigned title text is ignored.
            if (_titleText != null)
                _titleText.text = title;
        }
    }
}
