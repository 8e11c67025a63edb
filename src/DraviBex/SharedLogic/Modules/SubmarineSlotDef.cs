namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineSlotDef
    {
        public string Id;
        /// <summary>
        /// The key of the slot's price in PriceDefDict.
        /// </summary>
        public string PriceId;
        public int UnlocksOnLevel;
    }
}
