namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// A perk: up to two stats, each multiplied by its value (1.15 for 15% more); an empty stat
    /// has the value 0.
    /// </summary>
    public class PerkDefShort
    {
        public string Id;
        public string Stat1;
        public float Value1;
        public string Stat2;
        public float Value2;
    }
}
