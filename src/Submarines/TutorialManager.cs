using UnityEngine;

namespace Submarines
{
    public class TutorialManager : MonoBehaviour
    {
    }
}
