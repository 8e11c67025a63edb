using UnityEngine;

namespace Submarines
{
    public class BattleResults : MonoBehaviour
    {
    }
}
