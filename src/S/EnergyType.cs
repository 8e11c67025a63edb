/*
 * An enum whose only named value is Boat, numbered zero.
 */
namespace S
{
    public enum EnergyType
    {
        Boat
    }
}
