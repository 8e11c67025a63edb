/*
 * A class with no members of its own, so instances carry no data.
 */
namespace ServerShared.PlayerProfile
{
    public class ProfileDTOArray
    {
    }
}
