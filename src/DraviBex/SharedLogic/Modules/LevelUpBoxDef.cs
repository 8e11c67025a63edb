/*
 * Links a player level to a box id; GetLevelUpBoxId looks it up by Level.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class LevelUpBoxDef
    {
        public int Level;
        public string BoxId;
    }
}
