public class DamageBase
{
    public float Value;

    /// <summary>
    /// Protected setters mean only subclasses can assign these; Value stays public.
    /// </summary>
    public PlayerController SourcePlayerController { get; protected set; }
    public DamageType TypeOfDamage { get; protected set; }
    public int SourceViewId { get; protected set; }
}
