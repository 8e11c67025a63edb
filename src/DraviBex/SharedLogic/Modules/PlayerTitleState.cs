/*
 * Declares no fields; PlayerTitlesModule keeps its title data in PlayerTitlesModuleState.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class PlayerTitleState
    {
    }
}
