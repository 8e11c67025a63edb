/*
 * Forwards a submarine to two optional child panels: an item id goes to their default views and a
 * SubmarineItem to their stats views. Each panel is called only when assigned, so either one may
 * be left empty in the scene.
 */
using UnityDI;
using DraviBex;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using GameLib.Time;
using UnityEngine;
using UnityEngine.UI;
using DraviBex.SharedLogicClient;
using S;

namespace Submarines
{
    public partial class UiFullBoatInfo : MonoBehaviour
    {
        [SerializeField]
        private UiBoatInfoFull _boatInfoPanel;
        [SerializeField]
        private UiBoatMainBase _boatMainPanel;

        /// <summary>
        /// Both panels get the same id, the info panel first; an unassigned panel is skipped.
        /// </summary>
        public void ShowBoatInfo(string itemId)
        {
            if(_boatInfoPanel != null)
            {
                _boatInfoPanel.ShowDefaultInfoBoat(itemId);
            }
            
            if (_boatMainPanel != null)
            {
               
                _boatMainPanel.ShowMainDefaultBoat(itemId); ;
            }

        }

        /// <summary>
        /// Uses the same null checks and order as ShowBoatInfo, with stats methods in place of
        /// default-view methods.
        /// </summary>
        public void ShowBoatStats(SubmarineItem item)
        {
            if (_boatInfoPanel != null)
            {
                _boatInfoPanel.ShowStatsInfoBoat(item);
            }

            if (_boatMainPanel != null)
            {

                _boatMainPanel.ShowMainStatsBoat(item);
            }
        }
    }


}
