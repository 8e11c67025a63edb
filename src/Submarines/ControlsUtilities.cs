/*
 * A static class with one method, LoadSettings, whose body has no statements.
 */
namespace Submarines
{
    public static class ControlsUtilities
    {
        public static void LoadSettings()
        {
        }
    }
}
