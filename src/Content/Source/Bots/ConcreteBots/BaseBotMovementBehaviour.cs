using UnityEngine;

namespace Content.Source.Bots.ConcreteBots
{
    /// <summary>
    /// Goes for the target it sees, else somewhere around where it is.
    /// </summary>
    public class BaseBotMovementBehaviour : BotMovementBehaviour
    {
        protected override Vector3 GetMovementTarget(BotBehaviour botBehaviour)
        {
            CurrentBehaviourPrioritet = BehaviourPrioritet.Movement;
            var attackTarget = GetAttackTarget(botBehaviour);
            return attackTarget != Vector3.zero ? attackTarget : GetRandomPositionAround(botBehaviour.transform.position);
        }
    }
}
