/// <summary>
/// Carries one hit's damage amount and, when built from a player, that player and their network
/// view id, so the hit can be traced back to its source.
/// </summary>
public class DamageBase
{
    public float Value;

    public PlayerController SourcePlayerController { get; protected set; }
    public DamageType TypeOfDamage { get; protected set; }
    public int SourceViewId { get; protected set; }

    public DamageBase()
    {
    }

    /// <summary>
    /// A hit's damage from that player's ship.
    /// </summary>
    public DamageBase(float value, PlayerController source)
    {
        Value = value;
        SourcePlayerController = source;
        // A null source, or one without a photonView, leaves SourceViewId at 0.
        SourceViewId = source != null && source.photonView != null ? source.photonView.viewID : 0;
    }
}
