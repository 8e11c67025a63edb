using DraviBex.ServerClientUtils;
using LordaraCrew.Scripts.Network;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The rules of a battle: teams, scores and the round clock.
    /// </summary>
    public abstract class GameModeBase : MonoBehaviour
    {
        /// <summary>
        /// The local player's team; null until it is known.
        /// </summary>
        public static int? PlayerTeamId;

        [Dependency]
        protected SharedTime _sharedTime;
        [Dependency]
        protected PhotonServerMessageHandler _photonServerMessageHandler;
        [SerializeField]
        protected ScoreUIBehaviour _scoreUIBehaviour;
        protected MessageBoxView _waitingForPlayerMessage;
        public int MatchTimeLeft;
        private float _startTime;

        protected virtual void Start()
        {
            _startTime = Time.time;
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Whole seconds since the mode started.
        /// </summary>
        public virtual int RoundTime
        {
            get { return Mathf.RoundToInt(Time.time - _startTime); }
        }

        public virtual bool IsInitialized
        {
            get { return true; }
        }

        public virtual bool ScoreIsVisible()
        {
            return false;
        }

        public virtual int GetTeamScore(int teamIndex)
        {
            return 0;
        }

        /// <summary>
        /// Every player is on team 0 unless a mode splits them.
        /// </summary>
        public virtual int GetTeam(int photonViewId, int playerId)
        {
            return 0;
        }

        protected void ExitMatch(bool matchFinished, bool win)
        {
            MultiplayerUtilities.BackToHangar();
        }
    }
}
