namespace DraviBex.SharedLogic.Defs
{
    /// <summary>
    /// A bot's role: Base fights near where it is, Pusher goes for the points its team does not hold.
    /// </summary>
    public enum BotMovementType
    {
        Base,
        Pusher
    }
}
