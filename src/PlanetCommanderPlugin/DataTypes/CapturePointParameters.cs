namespace PlanetCommanderPlugin.DataTypes
{
    public class CapturePointParameters
    {
    }
}
