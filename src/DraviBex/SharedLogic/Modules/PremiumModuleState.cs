/*
 * Holds when premium ends; premium is active only before that moment.
 */
using System;

namespace DraviBex.SharedLogic.Modules
{
    public class PremiumModuleState
    {
        public DateTime PremiumEndTime;
    }
}
