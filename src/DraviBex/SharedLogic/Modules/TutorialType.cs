/*
 * Enumerates three tutorial types: a ship-selection step, stage1 and submarine_battle.
 */
namespace DraviBex.SharedLogic.Modules
{
    public enum TutorialType
    {
        STEP1_SELECT_SHIP,
        stage1,
        submarine_battle
    }
}
