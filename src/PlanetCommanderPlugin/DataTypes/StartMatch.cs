/*
 * A memberless class: nothing is stored in or done by it.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class StartMatch
    {
    }
}
