/*
 * The outcomes of a match; ScoreUIBehaviour shows the member's name as text.
 */
namespace Submarines
{
    public enum MatchResult
    {
        WIN,
        LOSE,
        DRAW
    }
}
