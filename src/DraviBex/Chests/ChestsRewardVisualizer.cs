using UnityEngine;

namespace DraviBex.Chests
{
    public class ChestsRewardVisualizer : MonoBehaviour
    {
    }
}
