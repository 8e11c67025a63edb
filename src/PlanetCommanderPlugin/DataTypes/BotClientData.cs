namespace PlanetCommanderPlugin.DataTypes
{
    public class BotClientData
    {
    }
}
