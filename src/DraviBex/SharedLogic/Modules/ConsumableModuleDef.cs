namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModuleDef
    {
        public string Id;
        public ConsumableModuleType Type;
    }
}
