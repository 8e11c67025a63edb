/*
 * Four button states numbered 0 to 3, with Normal as the default.
 */
namespace Submarines
{
    public enum ButtonState
    {
        Normal,
        Pressed,
        Active,
        Disabled
    }
}
