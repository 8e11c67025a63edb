using System;
using System.Linq;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicBase;
using DraviBex.SharedLogicClient;
using LordaraCrew.Scripts.Network;
using S;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// The rules of a battle: teams, scores and the round clock. While it lives, the container
    /// resolves GameModeBase to it.
    /// </summary>
    [RequireComponent(typeof(PhotonView))]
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
            PlayerTeamId = null;
            ContainerHolder.Container.RegisterInstance<GameModeBase>(this);
        }

        protected virtual void OnDestroy()
        {
            if (ContainerHolder.Container != null && ContainerHolder.Container.Resolve<GameModeBase>() == this)
            {
                ContainerHolder.Container.RegisterInstance<GameModeBase>(null);
            }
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

        /// <summary>
        /// Registers the match's result and gives the boat its daily bonus, if not yet given today,
        /// then goes back to the hangar.
        /// </summary>
        protected void ExitMatch(bool matchFinished, bool win)
        {
            SharedLogicCommand.BattleResultsModule.RegisterResult(GetResult(win));
            SharedLogicCommand.SubmarinesModule.ClaimSubmarineDailyBonus(ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine().SerialId);
            MultiplayerUtilities.BackToHangar();
        }

        /// <summary>
        /// The match as played: its mode, level and length (the match time less what was left),
        /// the experience its rewards bring and a line per player.
        /// </summary>
        private BattleResult GetResult(bool win)
        {
            var multiplayer = MultiplayerBehaviour.Instance;
            var matchTime = multiplayer != null ? multiplayer.MatchTime : 0;
            var room = PhotonNetwork.room;
            return new BattleResult
            {
                MatchId = ConnectAndJoinRandom.RoomId,
                Win = win,
                GameMode = (int)Utilities.GetRoundType(),
                MapNameString = room == null ? null : room.CustomProperties["level"] as string,
                EndTimestamp = TimeSpan.FromSeconds(Mathf.Max(0, matchTime - MatchTimeLeft)).Ticks,
                Experience = RewardTracker.instance != null ? RewardTracker.instance.Experience : 0,
                PlayerStats = PlayerController.PlayerList.Select(GetScores).ToList()
            };
        }

        private static PlayerScores GetScores(PlayerController player)
        {
            var local = player.IsGlobalPlayer();
            var definitions = ContainerHolder.Container.Resolve<DraviBex.SharedLogic.Definitions>();
            SubmarineDef def;
            definitions.SubmarineDefDict.TryGetValue(player.Ship.ShipID ?? "", out def);
            var submarines = ContainerHolder.Container.Resolve<SubmarinesModule>();
            return new PlayerScores
            {
                id = player.photonView.ownerId,
                name = player.GetNickName(),
                // A bot ranks at its submarine's tier.
                rank = local ? Utilities.GetPlayerLevel() : (def != null ? def.Tier : 1),
                team = player.GetTeam(),
                isLocalPlayer = local,
                leftGame = player.DisconnectedPlayer,
                submarineId = player.Ship.ShipID,
                submarineLevel = local ? submarines.SubmarineLevel(submarines.GetActiveSubmarine()) : 1,
                kills = player.GetFrags(),
                assists = player.GetAssists(),
                deaths = player.GetDeaths(),
                cpCapturedCount = player.CpQuestCount
            };
        }
    }
}
