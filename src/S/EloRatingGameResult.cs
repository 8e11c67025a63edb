/*
 * Declares an enum listing no named values; its default is zero.
 */
namespace S
{
    public enum EloRatingGameResult
    {
    }
}
