using DraviBex.SharedLogic.Modules;
using UnityEngine;

namespace DraviBex.Chests
{
    public class ChestsRewardVisualizer : MonoBehaviour
    {
        /// <summary>
        /// A new view of the reward, named after its def; the style picks art that is not drawn
        /// here.
        /// </summary>
        public GameObject GetRewardView(ChestsRewardDef def, string style)
        {
            return new GameObject(def.Id);
        }
    }
}
