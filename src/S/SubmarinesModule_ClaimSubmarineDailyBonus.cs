/*
 * Carries one int serial id, the kind SubmarinesModuleState.LastSerialId counts up.
 */
namespace S
{
    public class SubmarinesModule_ClaimSubmarineDailyBonus
    {
        public int serialId;
    }
}
