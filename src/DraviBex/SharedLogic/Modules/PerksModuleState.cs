/*
 * Pending perk offers by serial; PerksModule keeps at most one per submarine.
 */
using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class PerksModuleState
    {
        public List<PerksBySerial> PerksToChoose = new List<PerksBySerial>();
    }
}
