/*
 * Counts, in Amount, the blueprints of one SubmarineBlueprintType at one Tier.
 */
namespace S
{
    public class SubmarineBlueprintItem
    {
        public SubmarineBlueprintType BlueprintType;
        public int Tier;
        public int Amount;
    }
}
