namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModuleState
    {
        public string CurrentEmblemId;
    }
}
