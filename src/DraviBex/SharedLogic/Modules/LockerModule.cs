using DraviBex.ConcreteSharedLogic.Modules.LockerModule;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class LockerModule : Module<LockerModuleState>
    {
        /// <summary>
        /// Locked until the player owns the LockDefId submarine at level LockValue or higher, or
        /// unlocks its tag by premium.
        /// </summary>
        public bool IsLocked(LockerDef def)
        {
            var owned = ContainerHolder.Container.Resolve<SubmarinesModule>().GetAllSubmarines();
            return !owned.Exists(x => x.ItemId == def.LockDefId && x.Level >= def.LockValue) && !State.PremiumUnlocked.Contains(def.Tag);
        }

        /// <summary>
        /// Whether any locker def of the tag is locked; a tag without locker defs is not.
        /// </summary>
        public bool IsLocked(string tag)
        {
            return ContainerHolder.Container.Resolve<Definitions>().LockerDefs.Exists(x => x.Tag == tag && IsLocked(x));
        }

        /// <summary>
        /// Whether the submarine has locker defs, all of them open, and has not been shown yet.
        /// </summary>
        public bool IsUnlockedSubmarine(string submarineId)
        {
            var definitions = ContainerHolder.Container.Resolve<Definitions>();
            SubmarineDef def;
            if (!definitions.SubmarineDefDict.TryGetValue(submarineId, out def))
            {
                return false;
            }
            return definitions.LockerDefs.Exists(x => x.Tag == def.LockerTagId) && !IsLocked(def.LockerTagId)
                && !State.ShownSubmarines.Contains(submarineId);
        }

        /// <summary>
        /// Whether some submarine is newly unlocked and not shown yet.
        /// </summary>
        public bool UnlockedSubmarines()
        {
            return ContainerHolder.Container.Resolve<Definitions>().SubmarineDefs.Exists(def => IsUnlockedSubmarine(def.Id));
        }

        /// <summary>
        /// Opens the lockers of the tag while premium is active; nothing happens for a tag
        /// without lockers or without premium.
        /// </summary>
        public void UnlockByPremium(string premiumId)
        {
            var container = ContainerHolder.Container;
            if (container.Resolve<Definitions>().LockerDefs.Exists(x => x.Tag == premiumId)
                && container.Resolve<PremiumModule>().IsPremiumActive(container.Resolve<SharedTime>().Now)
                && !State.PremiumUnlocked.Contains(premiumId))
            {
                State.PremiumUnlocked.Add(premiumId);
            }
        }

        public void OnSubmarineShown(string submarineId)
        {
            if (!State.ShownSubmarines.Contains(submarineId))
            {
                State.ShownSubmarines.Add(submarineId);
            }
        }
    }
}
