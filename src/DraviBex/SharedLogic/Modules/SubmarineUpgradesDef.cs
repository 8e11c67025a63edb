namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// One upgrade level, the same for every blueprint type.
    /// </summary>
    public class SubmarineUpgradesDef
    {
        /// <summary>
        /// The share of the submarine's price that the upgrade costs in coins.
        /// </summary>
        public float PriceSoft;
        public int PriceBlueprints;
        /// <summary>
        /// The chance of success with no blueprints added, from 0 to 1.
        /// </summary>
        public float Chance;
        /// <summary>
        /// The chance each blueprint added above PriceBlueprints gives.
        /// </summary>
        public float ChancePerBlueprint;
        /// <summary>
        /// The chance a failed attempt adds to the next one, until one succeeds.
        /// </summary>
        public float FailChanceMod;
        /// <summary>
        /// What the level adds to the submarine's stat of each type: Hull to Health, Engine to
        /// Speed, the weapons to their damage multipliers.
        /// </summary>
        public float Health;
        public float Speed;
        public float MainWeapon;
        public float SecondWeapon;
    }
}
