namespace DraviBex.SharedLogic
{
    /// <summary>
    /// One reward of a premium shop item: the item's id and the id of a ChestsRewardDef.
    /// </summary>
    public class PremiumShopClaimDef
    {
        public string ItemId;
        public string RewardId;
    }
}
