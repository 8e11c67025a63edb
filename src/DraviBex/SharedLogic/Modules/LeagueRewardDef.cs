namespace DraviBex.SharedLogic.Modules
{
    public class LeagueRewardDef
    {
        public int Level;
        /// <summary>
        /// The last division place that gets this reward.
        /// </summary>
        public int Top;
        public string ChestId;
    }
}
