/*
 * A base for boat info cards. It keeps the boat's def and, for an owned boat, its stats in
 * protected fields for subclasses. SetText writes a label only if the label is assigned.
 */
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using S;
using TMPro;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// A card of a boat's figures: from its def alone, or from an owned boat's stats.
    /// </summary>
    public class UiBoatInfoBase : MonoBehaviour
    {
        protected SubmarineDef def;
        protected SubmarineStats stats;
        protected Definitions definitions;

        protected virtual void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            // Definitions are resolved here, after BuildUp, so both Show methods can look defs up.
            definitions = ContainerHolder.Container.Resolve<Definitions>();
        }

        public virtual void ShowDefaultInfoBoat(string itemId)
        {
            // An unknown id throws KeyNotFoundException, and stats keeps any value an earlier
            // ShowStatsInfoBoat set.
            def = definitions.SubmarineDefDict[itemId];
        }

        public virtual void ShowStatsInfoBoat(SubmarineItem item)
        {
            def = definitions.SubmarineDefDict[item.ItemId];
            stats = ContainerHolder.Container.Resolve<SubmarinesModule>().GetStats(item);
        }

        protected void SetText(TextMeshProUGUI text, string value)
        {
            // Lets a card that has no label for some figure skip it without a null error.
            if (text != null)
            {
                text.text = value;
            }
        }
    }
}
