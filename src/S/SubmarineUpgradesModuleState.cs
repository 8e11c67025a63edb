/*
 * Holds every SubmarineUpgradeItem in one list that starts empty rather than null.
 */
using System.Collections.Generic;

namespace S
{
    public class SubmarineUpgradesModuleState
    {
        public List<SubmarineUpgradeItem> Upgrades = new List<SubmarineUpgradeItem>();
    }
}
