/*
 * A memberless class: nothing is stored in or done by it.
 */
namespace S
{
    public class GetVanityStats
    {
    }
}
