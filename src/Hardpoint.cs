/// <summary>
/// A mount on a ship holding one subsystem, which the player aims and fires.
/// </summary>
public class Hardpoint
{
    public readonly int Id;
    private readonly ShipSubsystem _subsystem;

    public Hardpoint(int id, ShipSubsystem subsystem)
    {
        Id = id;
        _subsystem = subsystem;
    }

    /// <summary>
    /// The times the subsystem has been fired.
    /// </summary>
    public int ShotCount { get; private set; }

    public ShipSubsystem GetCurrentSubsystem()
    {
        return _subsystem;
    }

    /// <summary>
    /// A ready subsystem fires and is not ready again until it reloads.
    /// </summary>
    public void Fire()
    {
        if (_subsystem == null || !_subsystem.IsReadyToUse())
        {
            return;
        }
        ShotCount++;
        _subsystem.Ready = false;
    }
}
