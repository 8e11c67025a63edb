namespace DraviBex.SharedLogic.Modules
{
    public class ChestsRewardDef
    {
        public string Id;
        /// <summary>
        /// What is given: soft_currency, hard_currency, key_currency, premium (days), submarine
        /// (ItemId names the submarine def) or bp (ItemId names the blueprint type).
        /// </summary>
        public string ItemType;
        public string ItemId;
        public int Amount;
        public int Tier;
    }
}
