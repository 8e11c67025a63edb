using DraviBex.SharedLogicBase;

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
    }
}
