/*
 * Empty class declaration; it carries no fields and defines no behaviour.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class SuddenDeath
    {
    }
}
