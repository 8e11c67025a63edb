/*
 * A settings state class that declares no fields or members.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class SettingsModuleState
    {
    }
}
