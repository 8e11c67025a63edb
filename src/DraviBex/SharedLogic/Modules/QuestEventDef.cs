/*
 * Describes a quest event; its ChestId selects the event box among PirateBoxChestDefs by Id.
 */
namespace DraviBex.SharedLogic.Modules
{
    public class QuestEventDef
    {
        public int EventIndex;
        public string Name;
        public string Description;
        public string Icon;
        public string ChestId;
    }
}
