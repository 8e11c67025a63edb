using UnityEngine;

namespace DraviBex.UI
{
    public class NotificationGui : MonoBehaviour
    {
    }
}
