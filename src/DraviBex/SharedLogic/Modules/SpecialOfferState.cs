using System;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// An offer the player was given; the default value stands for no offer.
    /// </summary>
    public struct SpecialOfferState
    {
        public string OfferId;
        public DateTime StartTime;
    }
}
