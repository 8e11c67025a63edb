namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineDef
    {
        public string Id;
        public int Tier;
        public SubmarineFaction Faction;
        /// <summary>
        /// The key of the submarine's price in PriceDefDict.
        /// </summary>
        public string PriceId;
    }
}
