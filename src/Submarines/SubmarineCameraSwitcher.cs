using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The hangar's view of the shown ship; the switcher stands where the ship is shown.
    /// </summary>
    public class SubmarineCameraSwitcher : MonoBehaviour
    {
        public string CurrentSubmarineId { get; private set; }

        public void ChangeCameraTo(string submarineId)
        {
            CurrentSubmarineId = submarineId;
        }

        public void MoveShipToSlot(ShipBase ship)
        {
            ship.transform.position = transform.position;
            ship.transform.rotation = transform.rotation;
        }
    }
}
