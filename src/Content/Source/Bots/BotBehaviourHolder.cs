/*
 * Maps movement types and player level ranges to preconfigured bot behaviours, and gives each
 * caller its own shallow copy. State a bot changes later therefore stays off the asset and off
 * other bots.
 */
using System.Collections.Generic;
using Dodgeball.Tools.BotBehaviour;
using DraviBex.SharedLogic.Defs;
using Content.Source.Bots;
using Content.Source.Bots.ConcreteBots;
using Sirenix.OdinInspector;
using Submarines;
using UnityEngine;
using UnityEngine.Serialization;

namespace Content.Source.Bots
{
    [CreateAssetMenu(fileName = "BotBehaviourHolder", menuName = "LordaraCrew/Bots/BotBehaviourHolder")]
    public class BotBehaviourHolder : SerializedScriptableObject
    {
        /// <summary>
        /// Values are stored as object and cast on lookup; an entry of the wrong type yields null,
        /// just like a missing one.
        /// </summary>
        [SerializeField] private Dictionary<BotMovementType, object> _movementBehaviours = new Dictionary<BotMovementType, object>();
        [SerializeField] private Dictionary<PlayerLvlRange, object> _targetSelectBehaviours = new Dictionary<PlayerLvlRange, object>();
        [SerializeField] private Dictionary<PlayerLvlRange, object> _movementBehaviourSwitchers = new Dictionary<PlayerLvlRange, object>();

        public BotMovementBehaviour GetMovementBehaviourByType(BotMovementType botMovementType)
        {
            if (!_movementBehaviours.TryGetValue(botMovementType, out var objectMovementBehaviour))
            {
                return null;
            }

            return (objectMovementBehaviour as BotMovementBehaviour)?.ShallowCopy();
        }
        /// <summary>
        /// Level ranges include both ends. With overlapping ranges, the first match in dictionary
        /// enumeration order is returned; no match gives null.
        /// </summary>
        public BotTargetSelectBehaviour GetTargetSelectBehaviour(int playerLvl)
        {
            foreach (var targetSelectBehaviourByLvl in _targetSelectBehaviours)
            {
                if(targetSelectBehaviourByLvl.Key.MinLvl <= playerLvl && playerLvl <= targetSelectBehaviourByLvl.Key.MaxLvl)
                { 
                    return (targetSelectBehaviourByLvl.Value as BotTargetSelectBehaviour)?.ShallowCopy();
                }
            }
            return null;
        }
        /// <summary>
        /// Same range lookup, but the level comes from Utilities.GetPlayerLevel rather than from
        /// the caller.
        /// </summary>
        public BotMovementBehaviourSwitcher GetMovementBehaviourSwitcher()
        {
            int currentLvl = Utilities.GetPlayerLevel();

            foreach (var movementBehaviourSwitcherByLvl in _movementBehaviourSwitchers)
            {
                if (movementBehaviourSwitcherByLvl.Key.MinLvl <= currentLvl && currentLvl <= movementBehaviourSwitcherByLvl.Key.MaxLvl)
                {
                    return (movementBehaviourSwitcherByLvl.Value as BotMovementBehaviourSwitcher)?.ShallowCopy();
                }
            }
            return null;
        }
    }
}
