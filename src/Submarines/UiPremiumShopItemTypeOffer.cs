/*
 * Shows a special offer item. If the offer includes a boat, boat stats replace the description
 * block. Otherwise the description lists each reward type with its summed amount and tier. The
 * base Init calls SetDescription, which groups the rewards and records whether a submarine is
 * among them. OnClickBuy then uses that record to require a free or purchasable slot before
 * buying. The submarine shown in the boat panel comes from the current fast offer, not from this
 * item's rewards.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityDI;
using DraviBex.SharedLogic;
using DraviBex.UI;
using DraviBex.SharedLogicClient;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.PremiumShop;
using System.Linq;
using System;
using DraviBex.SharedLogic.Defs;

#pragma warning disable 649

namespace Submarines
{
    public class UiPremiumShopItemTypeOffer : UiPremiumShopItemType
    {
        [Header("Boat Info")]
        [SerializeField] private Image _boatFlag;
        [SerializeField] private Image _boatFractionIcon;
        [SerializeField] private Image _boatFractionFlag;
        [SerializeField] private TextMeshProUGUI _healthText;
        [SerializeField] private TextMeshProUGUI _DPSText;
        [SerializeField] private TextMeshProUGUI _speedText;
        [SerializeField] private GameObject _boatInfo;
        [SerializeField] private GameObject _descriptionObject;

        [SerializeField] protected List<SubmarineFactionSprites> factionFlagSprites = new List<SubmarineFactionSprites>();
        [SerializeField] protected List<SubmarineFactionSprites> factionIconSprites = new List<SubmarineFactionSprites>();

        [Dependency]
        private SpritesDatabase _spritesDatabase;
        [Dependency] protected PseudoDefinitions definitions;
        [Dependency]
        SubmarineSpecialOffersModule _offerModule;
        /// <summary>
        /// Set by SetDescription during base.Init and read by OnClickBuy to decide whether the slot
        /// check applies.
        /// </summary>
        private bool hasSubmarine;

        public override void Init(PremiumShopItemVisualData data)
        {
            base.Init(data);
            // The subclass dependencies, including _offerModule, are injected here, after
            // base.Init and before the offer module is used below.
            ContainerHolder.Container.BuildUp(this);

            if (_offerModule.IsBoatOffer(data.Def.Id))
            {
                // The boat shown is the one on the current FastOffer, found through its OfferId.
                string submarineId = _offerModule.GetBoatNameOnOffer(_offerModule.GetCurrentOffer(OfferType.FastOffer).OfferId);
                SubmarineDef def = _definitions.SubmarineDefDict[submarineId];
                // The boat info panel and the plain description are shown one at a time.
                _boatInfo.SetActiveFast(true);
                _descriptionObject.SetActiveFast(false);
                SetBoatInfo(def);
            }
            else
            {
                _boatInfo.SetActiveFast(false);
                _descriptionObject.SetActiveFast(true);
            }
        }

        protected virtual void OnBuySubmarineComplite(int serialId, int slotIndex)
        {
            // The slot index picks the submarine, and that submarine's SerialId is sent to make it
            // the active one.
            SharedLogicCommand.SubmarinesModule.SetActiveSubmarine(_submarinesModule.GetSubmarine(slotIndex).SerialId);
        }

        protected override void SetDescription(PremiumShopItemVisualData data)
        {
            string description = "";
            List<ChestsRewardDef> chestRewards = _submarinePremium.GetRewards(data.Def.Id);
            // Rewards are grouped by ItemType. Count is the sum of the amounts in the group and
            // Tier is taken from the group's first entry. For example, two "gold" rewards of 100
            // and 50 become one line with Count 150.
            foreach (var group in from a in chestRewards group a by a.ItemType into g select new { Item = g.Key, Count = g.Sum(y => y.Amount), Tier = g.FirstOrDefault(x => x.ItemType == g.Key).Tier })
            {
                if (group.Item == "submarine")
                {
                    // The ship's localization key comes from the first submarine reward's ItemId.
                    // It is formatted with the group's count as {0} and tier as {1}.
                    ChestsRewardDef submarineReward = chestRewards.FirstOrDefault(a => a.ItemType == group.Item);
                    description += string.Format(_localization.Get("Ships/" + submarineReward.ItemId), group.Count.ToString(), group.Tier.ToString()) + "\n";
                    hasSubmarine = true;
                }
                else
                {
                    // Other reward types use the "offer_" plus ItemType key with the same count
                    // and tier arguments. Each line ends with a newline.
                    description += string.Format(_localization.Get("offer_" + group.Item), group.Count.ToString(), group.Tier.ToString()) + "\n";
                }
            }
            SetText(_descriptionTM, description);
        }

        protected override void OnClickBuy(PremiumShopItemVisualData item)
        {
            // Only offers that contain a submarine need a slot. Other offers go straight to the
            // normal buy path.
            if (hasSubmarine)
            {
                // As for boats, -1 means no empty slot, and a purchasable slot also lets the buy
                // proceed.
                int emptySlotIndex = _submarinesModule.GetEmptySlot();
                if (_submarinesModule.SlotAvailableToBuy() || emptySlotIndex != -1)
                {
                    OnTryBuy(item);
                    return;
                }
                MessageBoxScreen.Show(new MessageBoxDef
                {
                    Caption = _localization.Get("AllSlot"),
                    Description = _localization.Get("AllSlotDescription"),
                    ButtonALabel = _localization.Get("OK"),
                    ButtonAAction = () => { }
                });
            }
            else
            {
                OnTryBuy(item);
            }
        }

        private void SetBoatInfo(SubmarineDef def)
        {
            // Firepower comes from the first turret weapon id, and health and speed are rounded
            // for display as in the boat item view.
            string[] turretWeaponIds = definitions.GetShipDef(def.Id).TurretWeaponIds;
            SetFlagImage(def.Faction);
            SetIconFactionImage(def.Faction);
            SetText(_healthText, Mathf.RoundToInt(def.Health).ToString());
            SetText(_speedText, System.Math.Round(def.Speed, 2).ToString());
            SetText(_DPSText, Mathf.RoundToInt(Utilities.CalculateShipFirepowerForItem(turretWeaponIds[0])).ToString());
            // The base item name is replaced by the localized ship name under "Ships/".
            SetText(_nameTM, _localization.Get("Ships/" + def.Id));
            if (_boatFlag != null)
                _boatFlag.sprite = _spritesDatabase.GetSprite(def.Country);
            if (_icon != null)
                _icon.sprite = _spritesDatabase.GetSprite(def.Icon + "_full");
        }

        private void SetFlagImage(SubmarineFaction faction)
        {
            if (_boatFractionFlag == null) return;

            Sprite sprite = null;
            if (factionFlagSprites.Count > 0)
            {
                // The first faction entry that matches supplies the sprite. With no match, or an
                // empty list, the image is cleared to null.
                SubmarineFactionSprites spritesContainer = factionFlagSprites.Find(f => f.faction == faction);

                if (spritesContainer != null)
                    sprite = spritesContainer.GetSprite(faction);
            }

            _boatFractionFlag.sprite = sprite;
        }

        private void SetIconFactionImage(SubmarineFaction faction)
        {
            if (_boatFractionIcon == null) return;

            Sprite sprite = null;
            if (factionIconSprites.Count > 0)
            {
                SubmarineFactionSprites spritesContainer = factionIconSprites.Find(f => f.faction == faction);

                if (spritesContainer != null)
                    sprite = spritesContainer.GetSprite(faction);
            }

            _boatFractionIcon.sprite = sprite;
        }
    }
}
