using UnityEngine;

namespace DraviBex
{
    /// <summary>
    /// The pop-up of the daily rewards.
    /// </summary>
    public class UiDailyRewards : MonoBehaviour
    {
    }
}
