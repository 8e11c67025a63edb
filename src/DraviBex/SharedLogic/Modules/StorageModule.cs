using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class StorageModule : Module<StorageModuleState>
    {
        /// <summary>
        /// Raised with the id of an item that could not be added because the storage is full.
        /// </summary>
        public readonly ModuleEvent<string> OnItemCapReached = new ModuleEvent<string>();

        /// <summary>
        /// Raised when an item leaves the storage.
        /// </summary>
        public readonly ModuleEvent OnItemRemoved = new ModuleEvent();

        /// <summary>
        /// Removes the submarine from storage, where it is owned in no slot; returns the number
        /// of items removed.
        /// </summary>
        public int RemoveItem(int serialId)
        {
            var submarines = ContainerHolder.Container.Resolve<SubmarinesModule>();
            var removed = submarines.IsInSlot(serialId) ? 0 : submarines.GetAllSubmarines().RemoveAll(x => x.SerialId == serialId);
            if (removed > 0)
            {
                OnItemRemoved.Invoke();
            }
            return removed;
        }
    }
}
