/*
 * Carries one id string and holds no logic of its own.
 */
namespace S
{
    public class QuestModule_QuestWatchAds
    {
        public string id;
    }
}
