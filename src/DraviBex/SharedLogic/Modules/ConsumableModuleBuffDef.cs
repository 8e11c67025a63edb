namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// A buff that the consumable module ModuleId gives. For an ult Value is a fraction (-0.25 for
    /// a quarter less); for a module fitted in a slot it is a multiplier (1.25 for a quarter more,
    /// 0.8 for a fifth less). Param names what it acts on where the mechanic needs it.
    /// </summary>
    public class ConsumableModuleBuffDef
    {
        public string ModuleId;
        public float Value;
        public string Param;
    }
}
