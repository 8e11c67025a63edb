using DraviBex.SharedLogic.Defs;

/// <summary>
/// A weapon on a turret: its definition and the projectile it fires, whose speed and range are
/// the weapon's.
/// </summary>
public class Weapon
{
    public readonly WeaponDef Def;
    public readonly ProjectileDef Projectile;
    public ShipTurret Turret;

    public Weapon(WeaponDef def, ProjectileDef projectile)
    {
        Def = def;
        Projectile = projectile;
    }

    public float AimingDuration
    {
        get { return Def.AimingDuration; }
    }

    public float MinAimingRadius
    {
        get { return Def.MinAimingRadius; }
    }

    public float MaxAimingRadius
    {
        get { return Def.MaxAimingRadius; }
    }

    public bool UsesAlternativeAimingSystem
    {
        get { return Def.UseAlternativeAimingSystem; }
    }

    /// <summary>
    /// 0 for a weapon without a projectile.
    /// </summary>
    public float FireRange
    {
        get { return Projectile != null ? Projectile.FireRange : 0f; }
    }

    public float GetProjectileSpeed()
    {
        return Projectile != null ? Projectile.Speed : 0f;
    }
}
