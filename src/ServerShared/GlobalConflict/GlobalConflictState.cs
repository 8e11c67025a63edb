/*
 * A class with no members of its own, so instances carry no data.
 */
namespace ServerShared.GlobalConflict
{
    public class GlobalConflictState
    {
    }
}
