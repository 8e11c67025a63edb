namespace Submarines
{
    /// <summary>
    /// Keys of a player's battle scores.
    /// </summary>
    public static class CustomProperties
    {
        public const string KILLS = "kills";
        public const string TOTAL_DAMAGE_DEALT = "totalDamageDealt";
        public const string TOTAL_DAMAGE_TAKEN = "totalDamageTaken";
        public const string ASSISTS = "assists";
        public const string DEATHS = "deaths";
    }
}
