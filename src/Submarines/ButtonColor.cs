/*
 * Seven values numbered 0 to 6; GREEN and RED are distinct values from Green and Red.
 */
namespace Submarines
{
    public enum ButtonColor
    {
        Red,
        Green,
        Blue,
        Yellow,
        GREEN,
        RED,
        DISABLED
    }
}
