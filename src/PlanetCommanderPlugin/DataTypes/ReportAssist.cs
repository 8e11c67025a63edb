/*
 * An empty class with no members, so instances carry no data.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class ReportAssist
    {
    }
}
