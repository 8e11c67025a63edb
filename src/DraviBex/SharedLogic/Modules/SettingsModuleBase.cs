/*
 * An empty base class that SubmarineSettingsModule derives from and adds fields to.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class SettingsModuleBase
    {
    }
}
