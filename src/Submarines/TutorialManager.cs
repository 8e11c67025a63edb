using UnityEngine;

namespace Submarines
{
    public class TutorialManager : MonoBehaviour
    {
        /// <summary>
        /// A battle played offline is the battle tutorial.
        /// </summary>
        public static bool NeedTutorial
        {
            get { return PhotonNetwork.offlineMode && Utilities.IsBattleScene(); }
        }
    }
}
