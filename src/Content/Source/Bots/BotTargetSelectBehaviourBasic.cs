/*
 * Chooses a bot's attack target by weighted scoring and scatters its aim with distance. A first
 * pass over the candidates finds the lowest and highest health and the closest target. A second
 * pass adds each configured weight whose condition a target meets, and the highest total wins.
 * TransformTargetPointForBot reads settings that are resolved in SelectAttackTarget, so that
 * method must have run first.
 */
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using Sirenix.OdinInspector;
using Submarines;
using UnityDI;
using UnityEngine;

namespace Content.Source.Bots
{
    public class BotTargetSelectBehaviourBasic : BotTargetSelectBehaviour
    {
        private SubmarineSettingsModule _settingsModule;

        /// <summary>
        /// Weights are plain ints added to the score, so a zero weight turns a condition off; by
        /// default, highest health adds nothing.
        /// </summary>
        [SerializeField] private int _minHealthConditionValue = 1;
        [SerializeField] private int _maxHealthConditionValue = 0;
        [SerializeField] private int _isAttackedBySomeoneConditionValue = 1;
        [SerializeField] private int _isHealthBelowConditionValue = 1;
        /// <summary>
        /// Health fraction below which a target scores _isHealthBelowConditionValue; it is shown in
        /// the inspector only when that weight is positive.
        /// </summary>
        [SerializeField, ShowIf(nameof(IsHealthBelowConditionValue)), Range(0.1f, 1f)] private float _belowHealthValue = 0.7f;
        [SerializeField] private int _closestConditionValue = 1;
        [SerializeField] private int _wasAttackedByThisConditionValue = 1;
        [SerializeField] private int _isHighlightedConditionValue = 1;
        [SerializeField] private int _isTargetBotConditionValue = 1;
        /// <summary>
        /// Radius of the aim scatter sphere at the maximum scatter distance.
        /// </summary>
        [SerializeField] private float AimingAccuracyRadius;
        private bool IsHealthBelowConditionValue() => _isHealthBelowConditionValue > 0;

        public override Targetable SelectAttackTarget(List<Targetable> targets, PlayerController playerController)
        {
            if (_settingsModule == null)
            {
                _settingsModule = ContainerHolder.Container.Resolve<SubmarineSettingsModule>();
            }
            Targetable resultTarget = null;
            int bestResult = 0;
            
            int lowestHealth = int.MaxValue;
            int maximumHealth = int.MinValue;
            float minDistance = float.MaxValue;
            Targetable closest = null;
            Vector3 botPosition = playerController.transform.position;
            
            foreach (var target in targets)
            {
                var currentPlayer = target.Player;
                var currentHealth = currentPlayer.GetHealth();
                
                //Lowest health 
                if (lowestHealth > currentHealth)
                {
                    lowestHealth = currentHealth;
                }
                
                //Hight health 
                if (maximumHealth < currentHealth)
                {
                    maximumHealth =  currentHealth;
                }
                
                //closest
                float distance = (target.transform.position - botPosition).sqrMagnitude;
                if (distance > minDistance) continue;

                minDistance = distance;
                closest = target;
            }
            
            foreach (var target in targets)
            {
                var conditionValue = 0;
                var targetPlayer = target.Player;
                
                //Lowest health 
                if (targetPlayer.GetHealth() == lowestHealth)
                {
                    conditionValue+=_minHealthConditionValue;
                }
                //Hight health 
                if (targetPlayer.GetHealth() == maximumHealth)
                {
                    conditionValue+=_maxHealthConditionValue;
                }
                //Is attacked some body
                if (targetPlayer.IsAttacked)
                {
                    conditionValue+=_isAttackedBySomeoneConditionValue;
                }
                //Below health
                if (targetPlayer.GetHealthProcent() < _belowHealthValue)
                {
                    conditionValue+=_isHealthBelowConditionValue;
                }
                //closest
                if (closest == target)
                {
                    conditionValue += _closestConditionValue;
                }
                //Is It Attacker
                if (playerController.AttackerController.HasAttacker(targetPlayer))
                {
                  
                    conditionValue += _wasAttackedByThisConditionValue;
                }
                if (targetPlayer.isHighlighted)
                {
                    conditionValue += _isHighlightedConditionValue;
                }
                if (targetPlayer.IsBot())
                {
                    conditionValue += _isTargetBotConditionValue;
                }
                
                
                
                // The first target is always taken, and later ones only on a strictly higher
                // score, so ties keep the earlier target. Example with default weights: a bot
                // target that has the lowest health and is closest, and nothing else, scores 3,
                // beating a human that is only under attack at 1. An empty list returns null.
                if (bestResult < conditionValue || resultTarget == null)
                {
                    bestResult = conditionValue;
                    resultTarget = target;
                }
            }
            return resultTarget;
        }

        /// <summary>
        /// Maps the bot-to-point distance into 0..1 between the scatter settings, then offsets the
        /// point by a random vector inside a sphere of that fraction of AimingAccuracyRadius.
        /// Example: min 10, max 50 and distance 30 give (30 - 10) / 40 = 0.5; at 10 or closer the
        /// aim is exact.
        /// </summary>
        public override Vector3 TransformTargetPointForBot(Vector3 BotPos, Vector3 targetPointForModif, PlayerController source)
        {
            float minDistance = _settingsModule.botAimingMinDistanceScatter;
            float maxDistance = _settingsModule.botAimingMaxDistanceScatter;
            float range = maxDistance - minDistance;
            float convertedDistance = (Mathf.Clamp(Vector3.Distance(BotPos, targetPointForModif), minDistance, maxDistance) - minDistance) / range;
            return targetPointForModif + UnityEngine.Random.insideUnitSphere * AimingAccuracyRadius * convertedDistance;
        }
    }
}
