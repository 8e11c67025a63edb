/*
 * Base for bot movement roles. Subclasses override GetMovementTarget to choose where the bot
 * paths, and GetTarget wraps that with a weapon-range check stored on the BotBehaviour.
 * Vector3.zero is the shared no-target value.
 */
using System;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using Submarines;
using UnityDI;
using UnityEngine;

namespace Content.Source.Bots.ConcreteBots
{
    public abstract class BotMovementBehaviour
    {
        public enum BehaviourPrioritet
        {
            Movement = 0,
            Attack = 10
        }
        
        [SerializeField] protected BehaviourPrioritet _behaviourPrioritet;
        /// <summary>
        /// A memberwise copy, so each bot's copy has its own priority field while referenced
        /// objects are shared.
        /// </summary>
        public BotMovementBehaviour ShallowCopy()
        {
            return (BotMovementBehaviour)this.MemberwiseClone(); 
        }

        public BehaviourPrioritet CurrentBehaviourPrioritet
        {
            get => _behaviourPrioritet;
            protected set => _behaviourPrioritet = value;
        }
        
        public Vector3 GetTarget(BotBehaviour botBehaviour)
        {
            
            var movementTarget = GetMovementTarget(botBehaviour);
            // In range requires a target, that the target is within the ship's minimum fire range,
            // and that it is visible. BotBehaviour combines this with the Attack priority to
            // choose between aiming and following the path.
            botBehaviour.TargetInWeaponRange = botBehaviour.Target != null &&
                                                   botBehaviour.Player.Ship.TargetInMinimumFireRange(botBehaviour.Target) &&
                                               botBehaviour.Player.CheckPlayerVisibility(botBehaviour.Target.playerController);
            
            return movementTarget;
        }

        /// <summary>
        /// The global player aims at its targeting HUD's current target, and others at the
        /// searcher's visible target. A found target is stored on the bot and raises the priority
        /// to Attack; nothing in this class sets it back.
        /// </summary>
        protected Vector3 GetAttackTarget(BotBehaviour botBehaviour)
        {
            ShipBase attackTarget = null;
            if (botBehaviour.Player.IsGlobalPlayer())
            {
                var targetingHud = botBehaviour.Player.GetTargetingHud();
                if (targetingHud != null)
                {
                    var pc = targetingHud.CurrentTarget;
                    if (pc != null)
                    attackTarget = pc.Ship;
                }
            }
            else
            {
                attackTarget = botBehaviour.Player.TargetableSearcher.BotVisibleTarget;
            }

            if (attackTarget == null)
            {
                botBehaviour.Target = null;
                return Vector3.zero;
            }

            var targetPosition = attackTarget.transform.position;
            botBehaviour.Target = attackTarget;
            CurrentBehaviourPrioritet = BehaviourPrioritet.Attack;
            return targetPosition;
        }


        protected virtual Vector3 GetMovementTarget(BotBehaviour botBehaviour)
        {
            return Vector3.zero;
        }

        /// <summary>
        /// Returns a point exactly 140 units from position in a random direction, vertical
        /// included.
        /// </summary>
        protected Vector3 GetRandomPositionAround(Vector3 position)
        {
            int offsetDistance = 140;
            
            return position + (UnityEngine.Random.onUnitSphere * offsetDistance);
        }
    }
}
