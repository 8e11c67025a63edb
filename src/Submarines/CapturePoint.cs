using PlanetCommanderPlugin.DataTypes;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// One point of the CapturePointsController; its logic advances each frame while the point is
    /// switched on.
    /// </summary>
    public class CapturePoint : MonoBehaviour
    {
        private readonly CapturePointLogic _logic = new CapturePointLogic();

        public CapturePointLogic Logic
        {
            get { return _logic; }
        }

        public int OwnerTeam
        {
            get { return _logic.OwnerTeam; }
        }

        public void Initialize(CapturePointParameters parameters, PlayerInfoContainer playerInfo)
        {
            _logic.SetCaptureParameters(parameters);
            _logic.SetPlayerInfoContainer(playerInfo);
        }

        private void Update()
        {
            _logic.Update(Time.deltaTime);
        }
    }
}
