namespace S
{
    public class EnergyState
    {
        public EnergyType Type;
        /// <summary>
        /// The energy held at LastRefillTime.
        /// </summary>
        public int Amount;
        /// <summary>
        /// In ticks: the time from which the next unit is counted.
        /// </summary>
        public long LastRefillTime;
    }
}
