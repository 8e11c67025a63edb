using Submarines;
using UnityEngine;

namespace Content.Source.Bots.ConcreteBots
{
    /// <summary>
    /// Goes round the nearest capture point its team does not hold, past any enemy; round where it
    /// is while its team holds them all.
    /// </summary>
    public class PusherBotMovementBehaviour : BotMovementBehaviour
    {
        protected override Vector3 GetMovementTarget(BotBehaviour botBehaviour)
        {
            botBehaviour.Target = null;
            var team = botBehaviour.Player.GetTeam();
            var position = botBehaviour.transform.position;
            CapturePoint nearest = null;
            foreach (var capturePoint in CapturePointsController.CapturePoints)
            {
                if (capturePoint.OwnerTeam != team && (nearest == null ||
                    Vector3.Distance(capturePoint.transform.position, position) < Vector3.Distance(nearest.transform.position, position)))
                {
                    nearest = capturePoint;
                }
            }
            return GetRandomPositionAround(nearest != null ? nearest.transform.position : position);
        }
    }
}
