/*
 * The kinds of mini achievement; survive is the only one.
 */
namespace Submarines
{
    public enum MiniAchivements
    {
        survive
    }
}
