using System.Collections.Generic;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class SubmarinesModule : Module<SubmarinesModuleState>
    {
        public readonly ModuleEvent<int> OnChangeSelectedSubmarineIndex = new ModuleEvent<int>();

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

        public int SubmarineLevel(SubmarineItem item)
        {
            return item.Level;
        }

        /// <summary>
        /// A new profile holds the start submarines, one a slot, the first one selected.
        /// </summary>
        protected internal override void InitNewState()
        {
            foreach (var id in ContainerHolder.Container.Resolve<Definitions>().StartSubmarines)
            {
                var item = new SubmarineItem { SerialId = ++State.LastSerialId, ItemId = id };
                State.Submarines.Add(item);
                State.Slots.Add(item.SerialId);
            }
        }
    }
}
