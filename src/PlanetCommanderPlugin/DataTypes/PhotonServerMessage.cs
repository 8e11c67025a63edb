namespace PlanetCommanderPlugin.DataTypes
{
    /// <summary>
    /// A message from the battle server; one payload is set.
    /// </summary>
    public class PhotonServerMessage
    {
        public LoadLevelStatus LoadLevelStatus;
        public BeginMatch BeginMatch;
        public ReportNeedBotMmTier ReportNeedBotMmTier;
        public StartMatch StartMatch;
        public FinishMatch FinishMatch;
        public UpdateMatchTimer UpdateMatchTimer;
    }
}
