/*
 * Carries a MoneyType cost and its amount, plus a blueprint type, a submarine tier and a blueprint
 * count.
 */
namespace S
{
    public class SubmarineUpgradesModule_TryRefundBlueprints
    {
        public MoneyType costType;
        public int costAmount;
        public SubmarineBlueprintType bpType;
        public int submarineTier;
        public int blueprintsAmount;
    }
}
