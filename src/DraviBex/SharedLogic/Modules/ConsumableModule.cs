using DraviBex.SharedLogicBase;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModule : Module<ConsumableModuleState>
    {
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
