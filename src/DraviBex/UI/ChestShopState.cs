namespace DraviBex.UI
{
    /// <summary>
    /// The states of a chest screen and of its roulette.
    /// </summary>
    public enum ChestShopState
    {
        Default,
        OpenBox,
        DefaultPlus,
        Offers,
        ScrollInProgress,
        ScrollCompleted,
        Reselect,
        Waiting,
        Reroll,
        Preroll,
        Rolling,
        Stopping
    }
}
