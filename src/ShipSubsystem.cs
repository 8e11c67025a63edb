/// <summary>
/// A part of a ship that a hardpoint holds and the player uses: a turret, a device.
/// </summary>
public class ShipSubsystem
{
    public SubSystemType SubsystemType;
    /// <summary>
    /// Whether it can be used now; whoever uses it clears it while it reloads.
    /// </summary>
    public bool Ready = true;

    public virtual bool IsReadyToUse()
    {
        return Ready;
    }
}
