/*
 * Storage state with no fields; StorageModule works on SubmarinesModule's submarine list instead.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class StorageModuleState
    {
    }
}
