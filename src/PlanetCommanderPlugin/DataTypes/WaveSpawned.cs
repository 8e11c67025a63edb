/*
 * Declares an empty class; it has no fields, properties or methods.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class WaveSpawned
    {
    }
}
