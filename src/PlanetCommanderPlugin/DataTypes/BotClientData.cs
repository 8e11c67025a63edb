namespace PlanetCommanderPlugin.DataTypes
{
    /// <summary>
    /// A bot the client asks the server to add.
    /// </summary>
    public class BotClientData
    {
        public string SubmarineId;
    }
}
