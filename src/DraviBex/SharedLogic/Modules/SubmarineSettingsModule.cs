namespace DraviBex.SharedLogic.Modules
{
    public class SubmarineSettingsModule : SettingsModuleBase
    {
    }
}
