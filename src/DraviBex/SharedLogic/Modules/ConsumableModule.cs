using System.Collections.Generic;
using System.Linq;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The modules held in storage and fitted to submarines. A submarine's module bar has the
    /// emblem slots, then the consumable slots, then the torpedo slots; a fitted module has its id
    /// in the slot and every copy of it in the submarine's Modules.
    /// </summary>
    public class ConsumableModule : Module<ConsumableModuleState>
    {
        /// <summary>
        /// Raised with the id of a module that could not be added because its storage is full.
        /// </summary>
        public readonly ModuleEvent<string> OnModuleStorageCapReached = new ModuleEvent<string>();

        /// <summary>
        /// Raised with the module id and the type of the slot it was fitted to.
        /// </summary>
        public readonly ModuleEvent<string, ModuleSlotType> OnModuleEquiped = new ModuleEvent<string, ModuleSlotType>();

        /// <summary>
        /// Raised with the module id and the type of the slot it was taken from.
        /// </summary>
        public readonly ModuleEvent<string, ModuleSlotType> OnModuleUnequiped = new ModuleEvent<string, ModuleSlotType>();

        /// <summary>
        /// Raised with the module id and the type of its slot when a copy is used up.
        /// </summary>
        public readonly ModuleEvent<string, ModuleSlotType> OnModuleConsumed = new ModuleEvent<string, ModuleSlotType>();

        private static Definitions Definitions
        {
            get { return ContainerHolder.Container.Resolve<Definitions>(); }
        }

        public int EmblemSlotsCount
        {
            get { return 1; }
        }

        public int ConsumableMaxSlots
        {
            get { return 3; }
        }

        public int TorpedoSlotsCount
        {
            get { return 1; }
        }

        /// <summary>
        /// The number of slots in a submarine's module bar.
        /// </summary>
        public int SlotsCount
        {
            get { return EmblemSlotsCount + ConsumableMaxSlots + TorpedoSlotsCount; }
        }

        public ConsumableModuleDef GetDef(string id)
        {
            return Definitions.ConsumableModuleDefDict[id];
        }

        public string GetCurrentEmblemID()
        {
            return State.CurrentEmblemId;
        }

        /// <summary>
        /// The consumable slots open on the submarine: 1, a second from the def's
        /// AddConsSlot2AtLevel and a third from its AddConsSlot3AtLevel.
        /// </summary>
        public int ConsumableSlotsCount(SubmarineItem item, SubmarineDef def)
        {
            var count = 1;
            if (item.Level >= def.AddConsSlot2AtLevel)
            {
                count++;
            }
            if (item.Level >= def.AddConsSlot3AtLevel)
            {
                count++;
            }
            return count;
        }

        /// <summary>
        /// A torpedo goes into a torpedo slot, any other module into a consumable slot.
        /// </summary>
        public ModuleSlotType GetSlotType(ConsumableModuleDef def)
        {
            return def.Type == ConsumableModuleType.Torpedo ? ModuleSlotType.Torpedo : ModuleSlotType.Consumable;
        }

        /// <summary>
        /// The type of the slot at the index of the module bar.
        /// </summary>
        public ModuleSlotType GetSlotType(int slotIndex)
        {
            if (slotIndex < EmblemSlotsCount)
            {
                return ModuleSlotType.Emblem;
            }
            return slotIndex < EmblemSlotsCount + ConsumableMaxSlots ? ModuleSlotType.Consumable : ModuleSlotType.Torpedo;
        }

        /// <summary>
        /// The copies in storage of the modules that fit the faction and the boat type; None asks
        /// for any, and a module of None fits all.
        /// </summary>
        public List<ConsumableModuleItem> GetModules(SubmarineFaction faction, SubmarineType boatType)
        {
            return State.Storage.FindAll(x =>
            {
                var def = GetDef(x.ItemId);
                return (faction == SubmarineFaction.None || def.Faction == SubmarineFaction.None || def.Faction == faction)
                    && (boatType == SubmarineType.None || def.BoatType == SubmarineType.None || def.BoatType == boatType);
            });
        }

        /// <summary>
        /// The defs of the modules fitted to the submarine, one for each module.
        /// </summary>
        public ConsumableModuleDef[] GetDefs(SubmarineItem item)
        {
            if (item.ModuleSlots == null)
            {
                return new ConsumableModuleDef[0];
            }
            return item.ModuleSlots.Where(x => !string.IsNullOrEmpty(x)).Distinct().Select(GetDef).ToArray();
        }

        public bool HasStorageModule(string moduleId)
        {
            return GetConsumableAmount(moduleId) > 0;
        }

        /// <summary>
        /// The copies of the module in storage.
        /// </summary>
        public int GetConsumableAmount(string moduleId)
        {
            return State.Storage.Count(x => x.ItemId == moduleId);
        }

        /// <summary>
        /// Puts copies of a known module in storage.
        /// </summary>
        public void AddModule(string moduleId, int amount)
        {
            if (!Definitions.ConsumableModuleDefDict.ContainsKey(moduleId))
            {
                return;
            }
            for (var i = 0; i < amount; i++)
            {
                State.Storage.Add(new ConsumableModuleItem { ItemId = moduleId });
            }
        }

        /// <summary>
        /// Fits the module to the free slot: every copy in storage moves to the submarine. Nothing
        /// happens for an unknown submarine, no copy in storage, a slot that is taken, locked or of
        /// another type.
        /// </summary>
        public void EquipModule(int submarineSerialId, string moduleId, int slotIndex)
        {
            var item = FindSubmarine(submarineSerialId);
            if (item == null || !HasStorageModule(moduleId) || !IsSlotOpen(item, slotIndex)
                || GetSlotType(GetDef(moduleId)) != GetSlotType(slotIndex))
            {
                return;
            }
            if (item.ModuleSlots == null)
            {
                item.ModuleSlots = new string[SlotsCount];
            }
            if (!string.IsNullOrEmpty(item.ModuleSlots[slotIndex]))
            {
                return;
            }
            Load(item, moduleId);
            item.ModuleSlots[slotIndex] = moduleId;
            OnModuleEquiped.Invoke(moduleId, GetSlotType(slotIndex));
        }

        /// <summary>
        /// Takes the module out of the slot: every copy the submarine carries goes back to storage.
        /// Returns the number of copies moved; 0, and nothing happens, when the slot does not hold
        /// the module.
        /// </summary>
        public int UnequipModule(int submarineSerialId, string moduleId, int slotIndex)
        {
            var item = FindSubmarine(submarineSerialId);
            if (item == null || item.ModuleSlots == null || slotIndex < 0 || slotIndex >= item.ModuleSlots.Length
                || item.ModuleSlots[slotIndex] != moduleId)
            {
                return 0;
            }
            var copies = item.Modules.FindAll(x => x.ItemId == moduleId);
            item.Modules.RemoveAll(x => x.ItemId == moduleId);
            State.Storage.AddRange(copies);
            item.ModuleSlots[slotIndex] = null;
            OnModuleUnequiped.Invoke(moduleId, GetSlotType(slotIndex));
            return copies.Count;
        }

        /// <summary>
        /// Takes one module out of the slot and fits another in its place.
        /// </summary>
        public void ChangeModule(int submarineSerialId, string unequipModuleId, string equipModuleId, int slotIndex)
        {
            UnequipModule(submarineSerialId, unequipModuleId, slotIndex);
            EquipModule(submarineSerialId, equipModuleId, slotIndex);
        }

        /// <summary>
        /// Uses up one copy of the module the submarine carries. Nothing happens for an unknown
        /// submarine or one without a copy.
        /// </summary>
        public void ConsumeModule(int submarineSerialId, string moduleId)
        {
            var item = FindSubmarine(submarineSerialId);
            var copy = item == null ? null : item.Modules.Find(x => x.ItemId == moduleId);
            if (copy == null)
            {
                return;
            }
            item.Modules.Remove(copy);
            OnModuleConsumed.Invoke(moduleId, GetSlotType(System.Array.IndexOf(item.ModuleSlots, moduleId)));
        }

        /// <summary>
        /// Uses up a copy of the module in each emblem slot of the active submarine.
        /// </summary>
        public void SpendEmblems()
        {
            var item = ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine();
            for (var i = 0; item != null && item.ModuleSlots != null && i < EmblemSlotsCount; i++)
            {
                ConsumeModule(item.SerialId, item.ModuleSlots[i]);
            }
        }

        /// <summary>
        /// Moves to the submarine every copy in storage of the modules fitted to it.
        /// </summary>
        public void Refill(int submarineSerialId)
        {
            var item = FindSubmarine(submarineSerialId);
            if (item == null)
            {
                return;
            }
            foreach (var def in GetDefs(item))
            {
                Load(item, def.Id);
            }
        }

        /// <summary>
        /// A new profile holds the start modules in storage.
        /// </summary>
        protected internal override void InitNewState()
        {
            foreach (var pair in Definitions.StartConsumableModules)
            {
                AddModule(pair.Key, pair.Value);
            }
        }

        /// <summary>
        /// Whether the index is in the bar and, for a consumable slot, open on the submarine.
        /// </summary>
        private bool IsSlotOpen(SubmarineItem item, int slotIndex)
        {
            if (slotIndex < 0 || slotIndex >= SlotsCount)
            {
                return false;
            }
            if (GetSlotType(slotIndex) != ModuleSlotType.Consumable)
            {
                return true;
            }
            return slotIndex - EmblemSlotsCount < ConsumableSlotsCount(item, Definitions.SubmarineDefDict[item.ItemId]);
        }

        private void Load(SubmarineItem item, string moduleId)
        {
            item.Modules.AddRange(State.Storage.FindAll(x => x.ItemId == moduleId));
            State.Storage.RemoveAll(x => x.ItemId == moduleId);
        }

        private static SubmarineItem FindSubmarine(int serialId)
        {
            return ContainerHolder.Container.Resolve<SubmarinesModule>().GetAllSubmarines().Find(x => x.SerialId == serialId);
        }
    }
}
