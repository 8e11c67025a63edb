namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// A buff that the consumable module ModuleId gives: Value is a fraction (-0.25 for a quarter
    /// less), Param names what it acts on where the mechanic needs it.
    /// </summary>
    public class ConsumableModuleBuffDef
    {
        public string ModuleId;
        public float Value;
        public string Param;
    }
}
