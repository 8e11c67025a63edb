/*
 * Declares a class with no members; any instance holds no state.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class ReportDamage
    {
    }
}
