using S;

namespace DraviBex.SharedLogic.Modules
{
    public class EnergyDef
    {
        public EnergyType Type;
        public int MaxAmount;
        /// <summary>
        /// The energy a new profile starts with.
        /// </summary>
        public int StartAmount;
        /// <summary>
        /// The minutes one unit takes to come back.
        /// </summary>
        public float RestoreMinutes;
        /// <summary>
        /// The key in PriceDefDict of the price of filling the energy up.
        /// </summary>
        public string RestorePriceId;
    }
}
