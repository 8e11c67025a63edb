namespace PlanetCommanderPlugin.DataTypes
{
    /// <summary>
    /// A message to the battle server; one payload is set.
    /// </summary>
    public class PhotonClientMessage
    {
        public RequestBots RequestBots;
        public LevelLoaded LevelLoaded;
    }
}
