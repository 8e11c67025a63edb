/// <summary>
/// What a ship's subsystem is; a long-range weapon aims by locking on.
/// </summary>
public enum SubSystemType
{
    WEAPON,
    LONGRANGEWEAPON
}
