using UnityEngine;

namespace Submarines
{
    public class UiWorkshopMenuController : MonoBehaviour
    {
    }
}
