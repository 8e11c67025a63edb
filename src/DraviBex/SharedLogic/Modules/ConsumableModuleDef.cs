namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModuleDef
    {
        public string Id;
        public ConsumableModuleType Type;
        public string MechanicTag;
        /// <summary>
        /// How long the module acts, in seconds.
        /// </summary>
        public float Time;
    }
}
