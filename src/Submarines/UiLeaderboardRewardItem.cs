/*
 * Fills one reward band from a chest id. The id's suffix picks the chest rarity. Replacing the
 * rarity with a top tier gives the id of a chest reward definition, whose item, amount and label
 * are shown as an emblem.
 */
using System;
using UnityEngine;
using TMPro;
using UnityDI;
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
    public partial class UiLeaderboardRewardItem : MonoBehaviour
    {
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [SerializeField]
        private UnityEngine.UI.Image _rewardTypeIcon;
        [SerializeField]
        private UnityEngine.UI.Image _chestIcon;
        [SerializeField]
        private TextMeshProUGUI _rewardText;
        [SerializeField]
        private TextMeshProUGUI _rewardLabel;
        [SerializeField]
        private TextMeshProUGUI _chestText;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        public void SetViewReward(string chestId)
        {
            // The defaults stand when no suffix matches: the chest shows as common and no emblem
            // id is formed.
            string emblemRarity = "common";
            string emblemReward = "";

            // A string ends with at most one of these three suffixes, so only one branch applies.
            // Replace changes every occurrence, so league_common becomes league_top_20.
            if (chestId.EndsWith("common"))
            {
                emblemRarity = "common";
                emblemReward = chestId.Replace("common", "top_20");
            }
            if (chestId.EndsWith("epic"))
            {
                emblemRarity = "epic";
                emblemReward = chestId.Replace("epic", "top_1");
            }
            if (chestId.EndsWith("advanced"))
            {
                emblemRarity = "advanced";
                emblemReward = chestId.Replace("advanced", "top_5");
            }

            // Runs before _definitions is read below, because SetViewChest injects dependencies if
            // Awake has not done so yet.
            SetViewChest(emblemRarity);

            ChestsRewardDef chestsRewardDef = _definitions.ChestsRewardDefs.Find(a => a.Id == emblemReward);
            // The emblem is set only when a definition with the derived id exists; otherwise its
            // fields keep their previous values.
            if (chestsRewardDef != null)
                SetViewEmblem(chestsRewardDef.ItemId, chestsRewardDef.Amount);
        }

        private void SetViewEmblem(string rewardId, int value)
        {
            // The emblem sprite key is the item id plus _ui. The item id itself serves as the
            // localization key for the label.
            SetEmblemIcon(_spritesDatabase.GetSprite($"{rewardId}_ui"));
            SetEmblemValue(value);
            SetEmblemLabel(_localization.Get(rewardId));
        }

        private void SetViewChest(string rarity)
        {
            // Injects on demand if this runs before Awake.
            if (_spritesDatabase == null)
            {
                ContainerHolder.Container.BuildUp(this);
            }

            SetChestIcon(_spritesDatabase.GetSprite($"LeagueChest_{rarity}"));
            SetChestLabel(_localization.Get($"piratebox_{rarity}"));
        }

        private void SetEmblemIcon(Sprite icon)
        {
            if (_rewardTypeIcon != null)
                _rewardTypeIcon.sprite = icon;
        }

        private void SetEmblemValue(int priceValue)
        {
            if (_rewardText == null)
                return;

            _rewardText.text = priceValue.ToString();
        }

        private void SetEmblemLabel(string text)
        {
            if (_rewardLabel == null)
                return;

            _rewardLabel.text = text;
        }

        private void SetChestIcon(Sprite icon)
        {
            if (_chestIcon != null)
                _chestIcon.sprite = icon;
        }

        private void SetChestLabel(string text)
        {
            if (_chestText == null)
                return;

            _chestText.text = text;
        }
    }
}
