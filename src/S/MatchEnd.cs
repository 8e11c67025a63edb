/*
 * Carries only a match id string, with no logic of its own.
 */
namespace S
{
    public class MatchEnd
    {
        public string MatchId;
    }
}
