using System.Collections.Generic;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
    public class SubmarinesModule : Module<SubmarinesModuleState>
    {
        public readonly ModuleEvent<int> OnChangeSelectedSubmarineIndex = new ModuleEvent<int>();

        public readonly ModuleEvent OnBuyNextSlot = new ModuleEvent();

        public readonly ModuleEvent OnSaleSubmarine = new ModuleEvent();

        /// <summary>
        /// Raised with the serial id of the submarine bought and the slot it was put in.
        /// </summary>
        public readonly ModuleEvent<int, int> OnBuySubmarine = new ModuleEvent<int, int>();

        private static Definitions Definitions
        {
            get { return ContainerHolder.Container.Resolve<Definitions>(); }
        }

        /// <summary>
        /// The number of slots that can be owned.
        /// </summary>
        public int MaxSlots
        {
            get { return Definitions.SubmarineSlotDefs.Count; }
        }

        /// <summary>
        /// The number of slots owned, empty ones included.
        /// </summary>
        public int SlotsCount
        {
            get { return State.Slots.Count; }
        }

        public int ActiveSubmarineIndex
        {
            get { return State.SelectedSlot; }
        }

        public List<SubmarineItem> GetAllSubmarines()
        {
            return State.Submarines;
        }

        /// <summary>
        /// The submarine equipped in the slot, or null for an empty or unknown slot.
        /// </summary>
        public SubmarineItem GetSubmarine(int slotIndex)
        {
            if (slotIndex < 0 || slotIndex >= State.Slots.Count)
            {
                return null;
            }
            return State.Submarines.Find(x => x.SerialId == State.Slots[slotIndex]);
        }

        public SubmarineItem GetActiveSubmarine()
        {
            return GetSubmarine(State.SelectedSlot);
        }

        public SubmarineDef GetSubmarineDef(string submarineDefId)
        {
            return Definitions.SubmarineDefDict[submarineDefId];
        }

        /// <summary>
        /// The def of the first submarine a new profile holds, or null with none.
        /// </summary>
        public SubmarineDef GetFirstDefaultSubmarine()
        {
            return Definitions.StartSubmarines.Count == 0 ? null : GetSubmarineDef(Definitions.StartSubmarines[0]);
        }

        public bool HasSubmarine(string submarineDefId)
        {
            return State.Submarines.Exists(x => x.ItemId == submarineDefId);
        }

        public int SubmarineLevel(SubmarineItem item)
        {
            return item.Level;
        }

        public bool IsInSlot(int serialId)
        {
            return State.Slots.Contains(serialId);
        }

        public bool SlotIsEmpty(int slotIndex)
        {
            return GetSubmarine(slotIndex) == null;
        }

        /// <summary>
        /// The next slot to buy, or null when every slot is owned.
        /// </summary>
        public SubmarineSlotDef GetNextSlot()
        {
            return SlotsCount < MaxSlots ? Definitions.SubmarineSlotDefs[SlotsCount] : null;
        }

        public bool SlotAvailableToBuy()
        {
            return GetNextSlot() != null;
        }

        /// <summary>
        /// The first owned slot without a submarine, or -1.
        /// </summary>
        public int GetEmptySlot()
        {
            for (var i = 0; i < State.Slots.Count; i++)
            {
                if (SlotIsEmpty(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The nearest slot after slotIndex that holds a submarine, or -1.
        /// </summary>
        public int GetNextLoadedSlot(int slotIndex)
        {
            for (var i = slotIndex + 1; i < State.Slots.Count; i++)
            {
                if (!SlotIsEmpty(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The nearest slot before slotIndex that holds a submarine, or -1.
        /// </summary>
        public int GetPrevLoadedSlot(int slotIndex)
        {
            for (var i = Mathf.Min(slotIndex, State.Slots.Count) - 1; i >= 0; i--)
            {
                if (!SlotIsEmpty(i))
                {
                    return i;
                }
            }
            return -1;
        }

        public float GetRewardCoeff(SubmarineItem item)
        {
            return 1f;
        }

        /// <summary>
        /// Whether the submarine's daily bonus is not claimed yet today.
        /// </summary>
        public bool HasSubmarineDailyBonus(SubmarineItem item)
        {
            return item.DailyBonusTime.Date < ContainerHolder.Container.Resolve<SharedTime>().Now.Date;
        }

        /// <summary>
        /// Gives the submarine's daily bonus and returns it; null for an unknown submarine or a
        /// bonus claimed today.
        /// </summary>
        public ChestsRewardDef ClaimSubmarineDailyBonus(int serialId)
        {
            var item = State.Submarines.Find(x => x.SerialId == serialId);
            if (item == null || !HasSubmarineDailyBonus(item))
            {
                return null;
            }
            item.DailyBonusTime = ContainerHolder.Container.Resolve<SharedTime>().Now;
            var reward = Definitions.ChestsRewardDefDict[Definitions.SubmarineDailyBonusRewardId];
            ContainerHolder.Container.Resolve<RewardsModule>().GiveReward(reward, "submarine_daily_bonus", item.ItemId);
            return reward;
        }

        /// <summary>
        /// The submarine's figures from its def plus what its upgrades add: the hull to Health, the
        /// engine to Speed, the weapons to their multipliers, which are 1 without upgrades.
        /// </summary>
        public SubmarineStats GetStats(SubmarineItem item)
        {
            var def = Definitions.SubmarineDefDict[item.ItemId];
            var upgrades = ContainerHolder.Container.Resolve<SubmarineUpgradesModule>();
            return new SubmarineStats
            {
                Health = def.Health + upgrades.GetUpgradeGain(SubmarineBlueprintType.Hull, item),
                Speed = def.Speed + upgrades.GetUpgradeGain(SubmarineBlueprintType.Engine, item),
                VerticalSpeed = def.VerticalSpeed,
                TurnSpeed = def.TurnSpeed,
                SonarRadius = def.SonarRadius,
                TorpedoReloadSpeed = def.TorpedoReloadSpeed,
                MainWeapon = 1f + upgrades.GetUpgradeGain(SubmarineBlueprintType.MainWeapon, item),
                SecondWeapon = 1f + upgrades.GetUpgradeGain(SubmarineBlueprintType.SecondWeapon, item)
            };
        }

        /// <summary>
        /// Pays the submarine's price and puts a new one in the owned empty slot. Nothing happens
        /// for an unknown submarine, a slot not owned or taken, or too little money.
        /// </summary>
        public void BuyAndEquipSubmarine(string submarineDefId, int slotIndex)
        {
            SubmarineDef def;
            if (!Definitions.SubmarineDefDict.TryGetValue(submarineDefId, out def) || def.PriceId == null
                || slotIndex < 0 || slotIndex >= State.Slots.Count || !SlotIsEmpty(slotIndex)
                || !ContainerHolder.Container.Resolve<MoneyModule>().Spend(Definitions.PriceDefDict[def.PriceId]))
            {
                return;
            }
            var item = NewSubmarine(submarineDefId);
            State.Slots[slotIndex] = item.SerialId;
            OnBuySubmarine.Invoke(item.SerialId, slotIndex);
        }

        /// <summary>
        /// Pays the submarine's price and gives a new one, in no slot; returns its serial id, or 0
        /// with nothing bought for an unknown submarine or too little money.
        /// </summary>
        public int BuySubmarine(string submarineDefId)
        {
            SubmarineDef def;
            if (!Definitions.SubmarineDefDict.TryGetValue(submarineDefId, out def) || def.PriceId == null
                || !ContainerHolder.Container.Resolve<MoneyModule>().Spend(Definitions.PriceDefDict[def.PriceId]))
            {
                return 0;
            }
            return NewSubmarine(submarineDefId).SerialId;
        }

        /// <summary>
        /// Puts an owned submarine that is in no slot into the owned empty slot.
        /// </summary>
        public void EquipSubmarine(int serialId, int slotIndex)
        {
            if (State.Submarines.Exists(x => x.SerialId == serialId) && !IsInSlot(serialId)
                && slotIndex >= 0 && slotIndex < State.Slots.Count && SlotIsEmpty(slotIndex))
            {
                State.Slots[slotIndex] = serialId;
            }
        }

        /// <summary>
        /// Gives a new submarine, put in the first empty slot, else in the next slot to buy, added
        /// with it at no price; with neither it is owned in no slot and no event is raised.
        /// </summary>
        public void AddSubmarine(string submarineDefId)
        {
            var item = NewSubmarine(submarineDefId);
            var slotIndex = GetEmptySlot();
            if (slotIndex == -1 && SlotAvailableToBuy())
            {
                slotIndex = SlotsCount;
                State.Slots.Add(0);
            }
            if (slotIndex == -1)
            {
                return;
            }
            State.Slots[slotIndex] = item.SerialId;
            OnBuySubmarine.Invoke(item.SerialId, slotIndex);
        }

        /// <summary>
        /// Selects the slot that holds the submarine; a submarine in no slot is not selected.
        /// </summary>
        public void SetActiveSubmarine(int serialId)
        {
            var slotIndex = State.Slots.IndexOf(serialId);
            if (serialId == 0 || slotIndex == -1)
            {
                return;
            }
            SelectSlot(slotIndex);
        }

        public void NextSubmarine()
        {
            var slotIndex = GetNextLoadedSlot(State.SelectedSlot);
            if (slotIndex != -1)
            {
                SelectSlot(slotIndex);
            }
        }

        public void PrevSubmarine()
        {
            var slotIndex = GetPrevLoadedSlot(State.SelectedSlot);
            if (slotIndex != -1)
            {
                SelectSlot(slotIndex);
            }
        }

        /// <summary>
        /// Pays the next slot's price and adds it, empty. Nothing happens while the player's level is
        /// below the slot's unlock level.
        /// </summary>
        public void BuyNextSlot()
        {
            var slot = GetNextSlot();
            if (slot == null || ContainerHolder.Container.Resolve<ExperienceModule>().Level < slot.UnlocksOnLevel
                || !ContainerHolder.Container.Resolve<MoneyModule>().Spend(Definitions.PriceDefDict[slot.PriceId]))
            {
                return;
            }
            State.Slots.Add(0);
            OnBuyNextSlot.Invoke();
        }

        /// <summary>
        /// Removes the submarine, frees its slot and pays back its price times the repayment rate.
        /// The selected submarine is not sold.
        /// </summary>
        public void SaleSubmarine(int serialId)
        {
            var item = State.Submarines.Find(x => x.SerialId == serialId);
            if (item == null || (GetActiveSubmarine() != null && GetActiveSubmarine().SerialId == serialId))
            {
                return;
            }
            var slotIndex = State.Slots.IndexOf(serialId);
            if (slotIndex != -1)
            {
                State.Slots[slotIndex] = 0;
            }
            State.Submarines.Remove(item);
            var money = ContainerHolder.Container.Resolve<MoneyModule>();
            var price = Definitions.PriceDefDict[Definitions.SubmarineDefDict[item.ItemId].PriceId];
            money.Add(price.CurrencyType, Mathf.RoundToInt(price.CurrencyAmount * money.GetRepaymentRate()));
            OnSaleSubmarine.Invoke();
        }

        public PriceDef GetPaidRespawnPriceDef()
        {
            return Definitions.PriceDefDict[Definitions.PaidRespawnPriceId];
        }

        public bool GetCanAffordPaidRespawn()
        {
            return ContainerHolder.Container.Resolve<MoneyModule>().EnoughMoney(GetPaidRespawnPriceDef());
        }

        /// <summary>
        /// Pays a respawn in battle; false, with nothing paid, when the money is short.
        /// </summary>
        public bool BuyPaidRespawn()
        {
            return ContainerHolder.Container.Resolve<MoneyModule>().Spend(GetPaidRespawnPriceDef());
        }

        /// <summary>
        /// Keeps the fatigue of the slot's submarine between 0 and the top fatigue level defined
        /// for it.
        /// </summary>
        public void RecalcFatigue(int slotIndex)
        {
            var item = GetSubmarine(slotIndex);
            if (item == null)
            {
                return;
            }
            var maxLevel = 0;
            foreach (var def in Definitions.SubmarinesFatigueDefs)
            {
                if (def.SubmarineId == item.ItemId)
                {
                    maxLevel = Mathf.Max(maxLevel, def.FatigueLvl);
                }
            }
            item.FatigueLevel = Mathf.Clamp(item.FatigueLevel, 0, maxLevel);
        }

        /// <summary>
        /// Adds a level of wear to the active submarine, up to its top fatigue level.
        /// </summary>
        public void AddFatigue()
        {
            var item = GetActiveSubmarine();
            if (item != null)
            {
                item.FatigueLevel++;
                RecalcFatigue(State.SelectedSlot);
            }
        }

        /// <summary>
        /// Takes the wear off the slot's submarine, for the boat energy's restore price unless
        /// free. Nothing happens for an empty slot or too little money.
        /// </summary>
        public void ResetFatigue(int slotIndex, bool isFree)
        {
            var item = GetSubmarine(slotIndex);
            if (item == null || (!isFree && !ContainerHolder.Container.Resolve<MoneyModule>().Spend(ContainerHolder.Container.Resolve<EnergyModule>().GetRestorePrice(EnergyType.Boat))))
            {
                return;
            }
            item.FatigueLevel = 0;
        }

        public void SetAdsTimeStamp()
        {
            State.AdsTimeStamp = ContainerHolder.Container.Resolve<SharedTime>().Now;
        }

        /// <summary>
        /// A new profile holds the start submarines, one a slot, the first one selected.
        /// </summary>
        protected internal override void InitNewState()
        {
            foreach (var id in Definitions.StartSubmarines)
            {
                State.Slots.Add(NewSubmarine(id).SerialId);
            }
        }

        /// <summary>
        /// A submarine starts at level 1, with every module slot free.
        /// </summary>
        private SubmarineItem NewSubmarine(string submarineDefId)
        {
            var item = new SubmarineItem
            {
                SerialId = ++State.LastSerialId,
                ItemId = submarineDefId,
                Level = 1,
                ModuleSlots = new string[ContainerHolder.Container.Resolve<ConsumableModule>().SlotsCount]
            };
            State.Submarines.Add(item);
            return item;
        }

        private void SelectSlot(int slotIndex)
        {
            State.SelectedSlot = slotIndex;
            OnChangeSelectedSubmarineIndex.Invoke(slotIndex);
        }
    }
}
