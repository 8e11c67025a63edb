using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    public class StorageModule
    {
        /// <summary>
        /// Raised with the id of an item that could not be added because the storage is full.
        /// </summary>
        public readonly ModuleEvent<string> OnItemCapReached = new ModuleEvent<string>();
    }
}
