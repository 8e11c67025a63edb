/*
 * A class with no members of its own, so instances carry no data.
 */
namespace S
{
    public class SubmarineQuestEvents_EventRewardClaimed
    {
    }
}
