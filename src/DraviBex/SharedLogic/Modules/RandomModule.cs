using System;
using DraviBex.SharedLogicBase;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Random numbers from a seed kept in the profile, so a draw cannot be repeated by reloading.
    /// </summary>
    public class RandomModule : Module<RandomModuleState>
    {
        /// <summary>
        /// The next number, from 0 up to but not including 1.
        /// </summary>
        public float Random()
        {
            State.Seed = (int)(((uint)State.Seed * 1103515245u + 12345u) & 0x7FFFFFFFu);
            // The top 24 of the 31 bits, so the float cannot round up to 1.
            return (State.Seed >> 7) / 16777216f;
        }

        protected internal override void InitNewState()
        {
            State.Seed = Guid.NewGuid().GetHashCode() & 0x7FFFFFFF;
        }
    }
}
