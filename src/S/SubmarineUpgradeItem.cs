namespace S
{
    /// <summary>
    /// The upgrade of one blueprint type of one submarine.
    /// </summary>
    public class SubmarineUpgradeItem
    {
        public int SerialId;
        public SubmarineBlueprintType Type;
        public int Level;
        /// <summary>
        /// The chance added by the failed attempts since the last success.
        /// </summary>
        public float FailChanceBonus;
    }
}
