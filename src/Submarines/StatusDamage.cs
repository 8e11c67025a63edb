/*
 * Damage from a status effect that records its amount, the dealing player and that player's view
 * id.
 */
namespace Submarines
{
    public class StatusDamage : DamageBase
    {
        public StatusDamage(float value, PlayerController source, PlayerStatusController.StatusType statusType, int sourceViewId)
        {
            Value = value;
            SourcePlayerController = source;
            SourceViewId = sourceViewId;
        }
    }
}
