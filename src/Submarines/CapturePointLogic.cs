/*
 * Tracks one capture point: which players stand on it, and how many from each of the two teams
 * (indexed 0 and 1). It also holds the progress, clamped to 0..1, the owner team and the capturing
 * team, where -1 means none. PlayerInfoContainer supplies each player's team and capture speed
 * multiplier. SetPlayerInfoContainer and SetCaptureParameters must run before players are added or
 * Update is called. Each Update recomputes the signed capture speed from the current occupants and
 * then advances the progress by it.
 */
using PlanetCommanderPlugin.DataTypes;
using DraviBex.SharedLogicBase;
using System.Collections.Generic;

namespace Submarines
{
    public class PlayerInfoContainer
    {
        /// <summary>
        /// Uses the dictionary indexer, so an id that was never added throws KeyNotFoundException.
        /// </summary>
        public int GetPlayerTeam(int playerId) 
        {
            return _playerInfoMap[playerId].Team;
        }

        public float GetPlayerCaptureSpeed(int playerId)
        {
            return _playerInfoMap[playerId].CaptureSpeedMultiplier;
        }

        public void AddPlayer(int playerId, int team, float captureSpeedMultiplier)
        {
            // Adding the same id again overwrites that player's earlier team and multiplier.
            _playerInfoMap[playerId] = new PlayerInfo { Team = team, CaptureSpeedMultiplier = captureSpeedMultiplier };
        }

        Dictionary<int, PlayerInfo> _playerInfoMap = new Dictionary<int, PlayerInfo>();

        class PlayerInfo
        {
            public int Team;
            public float CaptureSpeedMultiplier;
        }
    }

    public class CapturePointLogic
    {
        public float CaptureProgress { get; private set; }
        public int OwnerTeam { get; private set; }
        public int CapturingTeam { get; private set; }

        public bool IsConflicting { get; private set; }

        List<int> _players = new List<int>();
        int[] _teamPlayerCount = new int[2];
        float _captureSpeed;

        CapturePointParameters _parameters;

        PlayerInfoContainer _playerInfoContainer;

        public CapturePointLogic()
        {
            CapturingTeam = -1;
            OwnerTeam = -1;
        }

        public void SetPlayerInfoContainer(PlayerInfoContainer playerInfoContainer)
        {
            _playerInfoContainer = playerInfoContainer;
        }

        public void AddPlayer(int playerId)
        {
            _players.Add(playerId);
            int team = _playerInfoContainer.GetPlayerTeam(playerId);
            _teamPlayerCount[team]++;            
            UpdateTeamAndTimer();
        }

        public void RemovePlayer(int playerId)
        {
            _players.Remove(playerId);
            int team = _playerInfoContainer.GetPlayerTeam(playerId);
            _teamPlayerCount[team]--;
            UpdateTeamAndTimer();
        }

        /// <summary>
        /// Rebuilds the per-team counts from scratch but does not recompute the speed; the next
        /// UpdateTeamAndTimer or Update call does that.
        /// </summary>
        public void SetPlayerIds(int[] playerIds)
        {
            _players.Clear();
            _players.AddRange(playerIds);
            _teamPlayerCount[0] = 0;
            _teamPlayerCount[1] = 0;

            for (int i = 0; i < _players.Count; ++i)
            {
                _teamPlayerCount[_playerInfoContainer.GetPlayerTeam(_players[i])]++;
            }
        }

        public int[] GetPlayerIds()
        {
            return _players.ToArray();
        }

        public void SetProgress(int ownerTeam, int capturingTeam, float progress)
        {
            OwnerTeam = ownerTeam;
            CapturingTeam = capturingTeam;
            CaptureProgress = progress;

            UpdateTeamAndTimer();
        }

        public void SetCaptureParameters(CapturePointParameters parameters)
        {
            _parameters = parameters;
        }

        public void Update(float deltaTime)
        {
            UpdateTeamAndTimer();
            // The speed is divided by 100, so a speed of 20 with a scale of 1 adds 0.2 per second
            // and fills the point in 5 seconds.
            CaptureProgress += _captureSpeed * deltaTime / 100.0f;
            CaptureProgress = LordaraMathf.Clamp01(CaptureProgress);

            // Quest credit is only given when the owner actually changes, to living local players
            // on the point. Full progress against another owner is still that owner's hold, which
            // must be run down to neutral first.
            if (CaptureProgress == 1 && (OwnerTeam == -1 || OwnerTeam == CapturingTeam))
            {
                // After this assignment OwnerTeam equals CapturingTeam, so the quest credit fires
                // only once per capture.
                if (OwnerTeam != CapturingTeam)
                {
                    foreach (var playerId in _players)
                    {
                        var playerController = PlayerController.FindPlayerController(playerId);
                        if (playerController.IsMyPlayer && !playerController.IsDead())
                        {
                            playerController.IncrementCpQuest();
                        }
                    }
                }

                OwnerTeam = CapturingTeam;
            }
        }

        public void UpdateTeamAndTimer()
        {
            IsConflicting = false;

            // With nobody on the point and progress below 1, an unowned point drains at
            // ReleaseSpeed. An owned point refills toward its owner at the unscaled CaptureSpeed.
            // At full progress the previous speed is left unchanged.
            if (_teamPlayerCount[0] == 0 && _teamPlayerCount[1] == 0)
            {
                if (CaptureProgress < 1.0f)
                {
                    if (OwnerTeam == -1)
                    {
                        _captureSpeed = -_parameters.ReleaseSpeed;
                    }
                    else
                    {
                        _captureSpeed = _parameters.CaptureSpeed;
                        CapturingTeam = OwnerTeam;
                    }
                }
            }
            else
            {
                if (_teamPlayerCount[0] > 0 && _teamPlayerCount[1] > 0)
                {
                    _captureSpeed = 0.0f;
                    IsConflicting = true;
                }
                else
                {
                    int team = _teamPlayerCount[0] > 0 ? 0 : 1;

                    // A different team taking over resets partial progress to 0 but keeps a full
                    // bar. For example, team 1 arriving at a point team 0 holds at 1 keeps it at 1
                    // and sets CapturingTeam to 1. The owner (0) is another team, so the speed
                    // turns negative and runs the bar down. Once it reaches 0, the owner is
                    // cleared and team 1 begins capturing.
                    if (team != CapturingTeam)
                    {
                        CaptureProgress = CaptureProgress < 1.0f ? 0 : CaptureProgress;
                        CapturingTeam = team;
                    }

                    if (CaptureProgress == 0)
                    {
                        OwnerTeam = -1;
                    }

                    _captureSpeed = (OwnerTeam != team && OwnerTeam != -1) ? -_parameters.RecaptureSpeed : _parameters.CaptureSpeed;
                    _captureSpeed *= CalculateCaptureSpeedScale();
                }
            }
        }

        /// <summary>
        /// A team has more capture speed when their players are on the point.
        /// </summary>
        float CalculateCaptureSpeedScale()
        {
            float scale = 0.0f;

            // Only members of the capturing team add to the scale. For example, the first-listed
            // player at 1.0 plus another at 1.2 gives 1.0 + 0.5×1.2 = 1.6.
            for (int i = 0; i < _players.Count; ++i)
            {
                var playerId = _players[i];
                if (_playerInfoContainer.GetPlayerTeam(playerId) == CapturingTeam)
                {
                    float attachmentWeight = i == 0 ? 1.0f : 0.5f; // The first players contributes more
                    scale += attachmentWeight * _playerInfoContainer.GetPlayerCaptureSpeed(playerId);
                }
            }

            return scale;
        }
    }
}
