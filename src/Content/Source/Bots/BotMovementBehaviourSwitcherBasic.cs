/*
 * Decides a bot's movement role, mainly whether it should be a Pusher. It remembers the bot's
 * first type as a baseline. It makes this bot a Pusher for good if no teammate is a Pusher or a
 * connected human, and moves it off Pusher when the team has too many Pusher bots. Otherwise it
 * pushes only while enemies hold more capture points than its team. Each bot gets its own copy
 * from the holder, so these flags are per bot.
 */
using System;
using System.Linq;
using DraviBex.SharedLogic.Defs;
using Sirenix.OdinInspector;
using Submarines;
using UnityEngine;

namespace Content.Source.Bots
{
    public class BotMovementBehaviourSwitcherBasic : BotMovementBehaviourSwitcher
    {
        private BotMovementType _originalBotMovementType;
        private bool _originalBotMovementTypeSetted;
        [SerializeField] private float _becamePusherChance = 0.3f;
        [SerializeField] private int _maxPusherCount = 1;
        private bool pusherAppeared = false;
        private System.Collections.Generic.List<CapturePoint> _capturePoints;
        public override BotMovementType GetMovementType(PlayerController playerController)
        {
            // The first call captures the bot's configured type as the baseline that later calls
            // fall back to; the global player always keeps it.
            if (!_originalBotMovementTypeSetted)
            {
                _originalBotMovementType = playerController.CurrentBotBehaviour.BotMovementType;
                _originalBotMovementTypeSetted = true;
            }

            if (playerController.IsGlobalPlayer())
            {
                return _originalBotMovementType;
            }

            int currentCountPusher = 0;

            foreach (var player in PlayerController.PlayerList)
            {
                if (player != null && player.GetTeam() == playerController.GetTeam())
                {
                    // A Pusher teammate or a connected human, the bot itself included when it is a
                    // Pusher, sets pusherAppeared, which never resets.
                    if (player.CurrentBotBehaviour.BotMovementType == BotMovementType.Pusher
                        || (!player.IsBot() && !player.DisconnectedPlayer))
                    {
                        if (!pusherAppeared)
                        {
                            pusherAppeared = true;
                        }
                    }

                    if (player.IsBot() && player.CurrentBotBehaviour.BotMovementType == BotMovementType.Pusher)
                    {
                        currentCountPusher++;
                    }
                }
            }

            // Nobody qualified, so this bot adopts Pusher as its baseline for good.
            if (!pusherAppeared)
            {

                _originalBotMovementType = BotMovementType.Pusher;
                pusherAppeared = true;
            }

            // More Pusher bots than _maxPusherCount: pick a random other type, falling back to
            // Base if the draw still lands on Pusher.
            if (currentCountPusher > _maxPusherCount)
            {
                var indexs = Enum.GetValues(typeof(BotMovementType)) as int[];
                BotMovementType moveType = _originalBotMovementType;

                for (int i = 10; moveType == BotMovementType.Pusher || i > 0; i--)
                {
                    moveType = (BotMovementType)indexs[UnityEngine.Random.Range(0, indexs.Length)];
                }

                if (moveType == BotMovementType.Pusher)
                {
                    return BotMovementType.Base;
                }
                return moveType;
            }

            if (_originalBotMovementType == BotMovementType.Pusher)
            {
                return BotMovementType.Pusher;
            }

            if (_capturePoints == null)
            {
                _capturePoints = CapturePointsController.CapturePoints;
            }

            int playerTeam = playerController.GetTeam();


            // Points owned by other teams (-1 meaning unowned) are set against points owned by the
            // bot's team. If enemies hold no more than the team, the baseline stands.
            var botCapturePoints = _capturePoints.Where(capturePoint => 
                capturePoint.OwnerTeam != -1 && capturePoint.OwnerTeam != playerTeam);
            var playerCapturePoints = _capturePoints.Where(capturePoint => 
                capturePoint.OwnerTeam == playerTeam);


            if (botCapturePoints.Count() <= playerCapturePoints.Count())
            {
                return _originalBotMovementType;
            }

            // Enemies lead, so push when this bot is the player nearest the closest capture point,
            // when a _becamePusherChance roll succeeds on this check, or when it is already
            // pushing.
            if ((IsImClosest(playerController) ||
                 UnityEngine.Random.value < _becamePusherChance) ||
                playerController.CurrentBotBehaviour.BotMovementType == BotMovementType.Pusher)
            {
                return BotMovementType.Pusher;
            }

            return _originalBotMovementType;
        }

        /// <summary>
        /// Finds the capture point nearest this player, then the player of any team nearest that
        /// point, and is true only if that player is this one. Example: bot A is 30 units from the
        /// point and enemy B is 20 from it, so it returns false.
        /// </summary>
        private bool IsImClosest(PlayerController playerController)
        {
            float minDistance = float.PositiveInfinity;
            Vector3 closestCapturePointPosition = Vector3.zero;

            foreach (var capturePoint in _capturePoints)
            {
                float distance = Vector3.Distance(capturePoint.transform.position, playerController.transform.position);

                if (distance < minDistance)
                {
                    closestCapturePointPosition = capturePoint.transform.position;
                    minDistance = distance;
                }
            }

            minDistance = float.PositiveInfinity;
            PlayerController playerClosestCapturePoint = null;

            foreach (var player in PlayerController.PlayerList)
            {
                if (player != null)
                {
                    float distance = Vector3.Distance(player.transform.position, closestCapturePointPosition);

                    if (distance < minDistance)
                    {
                        playerClosestCapturePoint = player;
                        minDistance = distance;
                    }
                }
            }

            return playerClosestCapturePoint == playerController;
        }
    }
}
