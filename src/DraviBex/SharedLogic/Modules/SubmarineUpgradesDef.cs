namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineUpgradesDef
    {
        /// <summary>
        /// The share of the submarine's price that the upgrade costs in coins.
        /// </summary>
        public float PriceSoft;
        public int PriceBlueprints;
    }
}
