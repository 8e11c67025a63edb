using System.Collections.Generic;
using DraviBex.SharedLogicBase;
using S;
using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// The perks a submarine is offered as it levels up; it chooses one of each offer.
    /// </summary>
    public class PerksModule : Module<PerksModuleState>
    {
        /// <summary>
        /// The perks the submarine may choose from now; empty when it has no offer.
        /// </summary>
        public string[] PerksToChoose(int serialId)
        {
            var offer = Find(serialId);
            return offer == null ? new string[0] : offer.Perks.ToArray();
        }

        /// <summary>
        /// Offers the submarine the perks of the level's trigger, in place of any offer it had. A
        /// level without a trigger offers nothing.
        /// </summary>
        public void LevelUp(SubmarineItem item, int level)
        {
            var trigger = ContainerHolder.Container.Resolve<Definitions>().PerkTriggerDefs.Find(x => x.SubmarineLevel == level);
            if (trigger == null || trigger.Perks.Count == 0)
            {
                return;
            }
            var offer = Find(item.SerialId);
            if (offer == null)
            {
                offer = new PerksBySerial { SerialId = item.SerialId };
                State.PerksToChoose.Add(offer);
            }
            offer.Perks = new List<string>(trigger.Perks);
        }

        /// <summary>
        /// Gives the submarine one of the perks it is offered and ends the offer. A perk not
        /// offered is not given.
        /// </summary>
        public void ChoosePerk(int serialId, string perk)
        {
            var offer = Find(serialId);
            var item = ContainerHolder.Container.Resolve<SubmarinesModule>().GetAllSubmarines().Find(x => x.SerialId == serialId);
            if (offer == null || item == null || !offer.Perks.Contains(perk))
            {
                return;
            }
            if (item.Perks == null)
            {
                item.Perks = new List<string>();
            }
            item.Perks.Add(perk);
            State.PerksToChoose.Remove(offer);
        }

        private PerksBySerial Find(int serialId)
        {
            return State.PerksToChoose.Find(x => x.SerialId == serialId);
        }
    }
}
