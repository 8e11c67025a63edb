/*
 * Holds LoadSettings, whose body is empty, so calling it does nothing.
 */
namespace Submarines
{
    public static class SoundUtilities
    {
        public static void LoadSettings()
        {
        }
    }
}
