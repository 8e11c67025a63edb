/*
 * Five round kinds numbered 0 to 4; SURVIVE is an alias equal to Surive.
 */
namespace S
{
    public enum RoundType
    {
        Surive,
        PVP,
        TDM,
        Coop,
        Tournament,
        SURVIVE = Surive
    }
}
