using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModule : Module<ConsumableModuleState>
    {
        /// <summary>
        /// Raised with the id of a module that could not be added because its storage is full.
        /// </summary>
        public readonly ModuleEvent<string> OnModuleStorageCapReached = new ModuleEvent<string>();

        public ConsumableModuleDef GetDef(string id)
        {
            return ContainerHolder.Container.Resolve<Definitions>().ConsumableModuleDefDict[id];
        }

        public string GetCurrentEmblemID()
        {
            return State.CurrentEmblemId;
        }
    }
}
