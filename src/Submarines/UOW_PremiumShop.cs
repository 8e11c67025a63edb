/*
 * An empty component for the premium shop, with no fields or behaviour.
 */
using UnityEngine;

namespace Submarines
{
    public class UOW_PremiumShop : MonoBehaviour
    {
    }
}
