/*
 * Carries one submarine id string and holds no logic of its own.
 */
namespace S
{
    public class LockerModule_OnSubmarineShown
    {
        public string submarineId;
    }
}
