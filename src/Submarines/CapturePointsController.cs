using System.Collections.Generic;
using PlanetCommanderPlugin.DataTypes;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Holds the capture points as its children; they take part only while switched on.
    /// </summary>
    public class CapturePointsController : MonoBehaviour
    {
        /// <summary>
        /// The points of the battle scene that is loaded.
        /// </summary>
        public static readonly List<CapturePoint> CapturePoints = new List<CapturePoint>();

        [SerializeField]
        private CapturePointParameters _parameters;
        [SerializeField]
        private List<CapturePoint> _capturePoints;

        private readonly PlayerInfoContainer _playerInfo = new PlayerInfoContainer();

        /// <summary>
        /// The team and capture speed of each player id that a point may hold.
        /// </summary>
        public PlayerInfoContainer PlayerInfo
        {
            get { return _playerInfo; }
        }

        private void Awake()
        {
            foreach (var point in _capturePoints)
            {
                point.Initialize(_parameters, _playerInfo);
                CapturePoints.Add(point);
            }
            PlayerController.GlobalOnPlayerSpawn += OnPlayerSpawn;
        }

        private void OnDestroy()
        {
            PlayerController.GlobalOnPlayerSpawn -= OnPlayerSpawn;
            foreach (var point in _capturePoints)
            {
                CapturePoints.Remove(point);
            }
        }

        /// <summary>
        /// Each ship that comes into the battle is known to the points by its player id and team.
        /// </summary>
        private void OnPlayerSpawn(PlayerController player)
        {
            _playerInfo.AddPlayer(player.photonView.ownerId, player.GetTeam(), 1f);
        }

        public void SetActive(bool active)
        {
            foreach (Transform point in transform)
            {
                point.gameObject.SetActive(active);
            }
        }
    }
}
