using System.Collections.Generic;
using Content.Source.Bots;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Finds what a player's ship aims at.
    /// </summary>
    public class PlayerTargetableSearcher
    {
        private readonly PlayerController _owner;
        private BotTargetSelectBehaviour _botTargetSelect;

        public PlayerTargetableSearcher(PlayerController owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Where a bot aims at its last chosen target: the target's position, scattered by distance.
        /// </summary>
        public Vector3 BotTargetPoint { get; private set; }

        /// <summary>
        /// A chosen target: the ship and the part of it aimed at.
        /// </summary>
        public class TargetInfo
        {
            public ShipBase Vehicle;
            public Targetable Target;
        }

        /// <summary>
        /// The target the player has chosen; null for none.
        /// </summary>
        public TargetInfo CurrentTarget { get; private set; }

        /// <summary>
        /// Whether a target is chosen and its ship is still afloat.
        /// </summary>
        public bool HasTarget()
        {
            return CurrentTarget != null && CurrentTarget.Vehicle != null && !CurrentTarget.Vehicle.playerController.IsDead();
        }

        /// <summary>
        /// Chooses the ship, aimed at through its Targetable, as the target; null or a ship without
        /// one clears it.
        /// </summary>
        public void SetTarget(ShipBase ship)
        {
            var targetable = ship != null ? ship.GetComponent<Targetable>() : null;
            CurrentTarget = targetable != null ? new TargetInfo { Vehicle = ship, Target = targetable } : null;
        }

        /// <summary>
        /// The ship a bot attacks: of the enemies it sees, the one its level's target choice picks;
        /// null when it sees none.
        /// </summary>
        public ShipBase BotVisibleTarget
        {
            get
            {
                var targets = new List<Targetable>();
                foreach (var player in PlayerController.PlayerList)
                {
                    if (player != null && player != _owner && player.GetTeam() != _owner.GetTeam() && !player.IsDead() && _owner.CheckPlayerVisibility(player))
                    {
                        var targetable = player.GetComponent<Targetable>();
                        if (targetable != null)
                        {
                            targets.Add(targetable);
                        }
                    }
                }
                if (targets.Count == 0)
                {
                    return null;
                }
                if (_botTargetSelect == null)
                {
                    var holder = Resources.Load<BotBehaviourHolder>(nameof(BotBehaviourHolder));
                    _botTargetSelect = holder != null ? holder.GetTargetSelectBehaviour(Utilities.GetPlayerLevel()) : null;
                    if (_botTargetSelect == null)
                    {
                        return null;
                    }
                }
                var target = _botTargetSelect.SelectAttackTarget(targets, _owner);
                if (target == null)
                {
                    return null;
                }
                BotTargetPoint = _botTargetSelect.TransformTargetPointForBot(_owner.transform.position, target.transform.position, _owner);
                return target.Player.Ship;
            }
        }
    }
}
