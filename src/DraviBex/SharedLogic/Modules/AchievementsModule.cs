using System;
using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogicBase;
using ServerShared.PlayerProfile;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The medals the player holds and wears in the profile's slots.
    /// </summary>
    public class AchievementsModule : Module<AchievementsModuleState>
    {
        private static Definitions Definitions => ContainerHolder.Container.Resolve<Definitions>();

        private int SlotCount => Definitions.AchievementSlots;

        /// <summary>
        /// The medal in each slot, null for an empty one.
        /// </summary>
        public AchievementDef[] Equipped
        {
            get
            {
                var equipped = new AchievementDef[SlotCount];
                for (var slot = 0; slot < equipped.Length; slot++)
                {
                    equipped[slot] = GetDef(GetSlot(slot));
                }
                return equipped;
            }
        }

        /// <summary>
        /// The unlocked medals worn in no slot, in the order of their defs.
        /// </summary>
        public AchievementDef[] Unlocked
        {
            get
            {
                return Definitions.AchievementDefs
                    .Where(x => State.UnlockedAchievements.Contains(x.Id) && !State.Slots.Contains(x.Id))
                    .ToArray();
            }
        }

        /// <summary>
        /// The worn medals as a public profile lists them.
        /// </summary>
        public List<Achievement> GetEquippedAchievements()
        {
            var achievements = new List<Achievement>();
            for (var slot = 0; slot < SlotCount; slot++)
            {
                var id = GetSlot(slot);
                if (id != null)
                {
                    achievements.Add(new Achievement { DefId = id, SlotId = slot });
                }
            }
            return achievements;
        }

        /// <summary>
        /// Wears an unlocked medal in the slot, taking it out of the slot it was in. Throws for a
        /// medal not unlocked or a slot out of range.
        /// </summary>
        public void EquipAchievement(string achievementId, int slot)
        {
            CheckSlot(slot);
            if (achievementId == null || !State.UnlockedAchievements.Contains(achievementId))
            {
                throw new ArgumentException("The achievement " + achievementId + " is not unlocked");
            }
            while (State.Slots.Count < SlotCount)
            {
                State.Slots.Add(null);
            }
            for (var i = 0; i < State.Slots.Count; i++)
            {
                if (State.Slots[i] == achievementId)
                {
                    State.Slots[i] = null;
                }
            }
            State.Slots[slot] = achievementId;
        }

        /// <summary>
        /// Empties the slot; throws for a slot out of range.
        /// </summary>
        public void UnequipAchievement(int slot)
        {
            CheckSlot(slot);
            if (slot < State.Slots.Count)
            {
                State.Slots[slot] = null;
            }
        }

        protected internal override void InitNewState()
        {
            State.UnlockedAchievements = Definitions.AchievementDefs.Where(x => x.UnlockedAtStart).Select(x => x.Id).ToList();
        }

        private string GetSlot(int slot)
        {
            return slot < State.Slots.Count ? State.Slots[slot] : null;
        }

        private static AchievementDef GetDef(string id)
        {
            AchievementDef def;
            return id != null && Definitions.AchievementDefDict.TryGetValue(id, out def) ? def : null;
        }

        private void CheckSlot(int slot)
        {
            if (slot < 0 || slot >= SlotCount)
            {
                throw new ArgumentOutOfRangeException("slot", slot, "No medal slot");
            }
        }
    }
}
