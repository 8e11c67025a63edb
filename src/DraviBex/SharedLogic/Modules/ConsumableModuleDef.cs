namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModuleDef
    {
        public string Id;
        /// <summary>
        /// A torpedo goes into a torpedo slot, any other module into a consumable slot.
        /// </summary>
        public ConsumableModuleType Type = ConsumableModuleType.None;
        public string MechanicTag;
        /// <summary>
        /// How long the module acts, in seconds.
        /// </summary>
        public float Time;
        public int Tier;
        public ConsumableModuleRarity Rarity;
        /// <summary>
        /// The faction and the boat type the module fits; None fits all.
        /// </summary>
        public SubmarineFaction Faction = SubmarineFaction.None;
        public SubmarineType BoatType = SubmarineType.None;
    }
}
