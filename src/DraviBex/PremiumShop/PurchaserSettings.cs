/*
 * Component with no members; placing it on an object does nothing.
 */
using UnityEngine;

namespace DraviBex.PremiumShop
{
    public class PurchaserSettings : MonoBehaviour
    {
    }
}
