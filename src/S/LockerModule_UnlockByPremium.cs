/*
 * Carries a single premium id string and holds no logic of its own.
 */
namespace S
{
    public class LockerModule_UnlockByPremium
    {
        public string premiumId;
    }
}
