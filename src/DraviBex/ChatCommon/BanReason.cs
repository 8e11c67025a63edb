/*
 * The reasons a chat ban or warning can give.
 */
namespace DraviBex.ChatCommon
{
    public enum BanReason
    {
        BadWords,
        Flood
    }
}
