using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using UnityDI;
using UnityEngine;

public class ShipBase : MonoBehaviour
{
    public enum ShipDisplaySizeClass
    {
        Frigate
    }

    public PlayerController playerController;
    public string ShipID;
    public string ScreenName;
    public float MainWeaponRange;
    public ShipStats Stats = new ShipStats();
    public ShipDef ShipDef;
    public ShipBase Target;
    [SerializeField]
    private Transform _shipHull;
    private Weapon _mainWeapon;

    public Fireable Fireable
    {
        get { return GetComponent<Fireable>(); }
    }

    /// <summary>
    /// The weapon of the ship's first turret (the first of its def's turret weapons), made on
    /// first use; null for a ship without a def or turret weapons.
    /// </summary>
    public Weapon MainWeapon
    {
        get
        {
            if (_mainWeapon == null && ShipDef != null && ShipDef.TurretWeaponIds.Length > 0)
            {
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                WeaponDef def;
                if (definitions.WeaponDefDict.TryGetValue(ShipDef.TurretWeaponIds[0], out def))
                {
                    _mainWeapon = new Weapon(def, definitions.GetProjectileDef(def.ProjectileDefId ?? ""));
                    new ShipTurret(_mainWeapon);
                }
            }
            return _mainWeapon;
        }
    }

    /// <summary>
    /// The hull, the part of the ship that is aimed at: the ship's own object unless a hull is
    /// set apart.
    /// </summary>
    public Transform ShipHull
    {
        get { return _shipHull != null ? _shipHull : transform; }
    }

    /// <summary>
    /// Whether the target is within the main weapon's range.
    /// </summary>
    public bool TargetInMinimumFireRange(ShipBase target)
    {
        var weapon = MainWeapon;
        return weapon != null && TargetInFireRange(target, weapon.FireRange);
    }

    /// <summary>
    /// Whether the target's hull is within the range of this ship's hull.
    /// </summary>
    public bool TargetInFireRange(ShipBase target, float range)
    {
        return target != null && Vector3.Distance(ShipHull.position, target.ShipHull.position) <= range;
    }

    /// <summary>
    /// Shows the module's emblem on the ship; the stand-in draws nothing.
    /// </summary>
    public void SetShipEmblem(string moduleId)
    {
    }

    /// <summary>
    /// Puts back the emblem the ship had before SetShipEmblem.
    /// </summary>
    public void RestoreEmblem()
    {
    }
}
