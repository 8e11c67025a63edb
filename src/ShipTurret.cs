/// <summary>
/// A subsystem that fires a weapon.
/// </summary>
public class ShipTurret : ShipSubsystem
{
    public Weapon WeaponRef;

    public ShipTurret(Weapon weapon, SubSystemType subsystemType = SubSystemType.WEAPON)
    {
        WeaponRef = weapon;
        SubsystemType = subsystemType;
        if (weapon != null)
        {
            weapon.Turret = this;
        }
    }
}
