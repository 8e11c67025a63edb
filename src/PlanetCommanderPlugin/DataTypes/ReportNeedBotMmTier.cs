/*
 * Holds one integer MmTier value; it defaults to zero when unset.
 */
namespace PlanetCommanderPlugin.DataTypes
{
    public class ReportNeedBotMmTier
    {
        public int MmTier;
    }
}
