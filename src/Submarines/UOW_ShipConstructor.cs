using System.Collections.Generic;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Builds hangar ships by reference and keeps returned ones, inactive, for reuse.
    /// </summary>
    public class UOW_ShipConstructor : MonoBehaviour
    {
        private readonly Dictionary<string, ShipBase> _cache = new Dictionary<string, ShipBase>();

        public UOW_ShipReference GetShipReference(string submarineId)
        {
            return new UOW_ShipReference { Name = submarineId };
        }

        public void CacheShipInstance(ShipBase ship)
        {
            ship.gameObject.SetActive(false);
            ship.transform.SetParent(transform);
            _cache[ship.name] = ship;
        }

        /// <summary>
        /// A ship that is not cached is a new object named after the reference; ship models are not
        /// shipped.
        /// </summary>
        public ShipBase GetCachedShipInstance(string name)
        {
            ShipBase ship;
            if (_cache.TryGetValue(name, out ship))
            {
                _cache.Remove(name);
                return ship;
            }
            return new GameObject(name).AddComponent<ShipBase>();
        }
    }
}
