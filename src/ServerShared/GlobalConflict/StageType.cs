/*
 * An enum with no named members; its default value is an unnamed 0.
 */
namespace ServerShared.GlobalConflict
{
    public enum StageType
    {
    }
}
