namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Values follow declaration order from 0. Inserting a member shifts the values of those after
    /// it.
    /// </summary>
    public enum OfferType
    {
        Submarine,
        SubmarineAndStore,
        BOAT,
        FastOffer,
        SaleOff
    }
}
