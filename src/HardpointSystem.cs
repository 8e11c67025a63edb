using System.Collections.Generic;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using UnityDI;

/// <summary>
/// A ship's hardpoints by id: 0 holds the main weapon's turret, each next one the turret of the
/// next weapon its def lists.
/// </summary>
public class HardpointSystem
{
    private readonly ShipBase _ship;
    private readonly Dictionary<int, Hardpoint> _hardpoints = new Dictionary<int, Hardpoint>();

    public HardpointSystem(ShipBase ship)
    {
        _ship = ship;
    }

    /// <summary>
    /// The hardpoint of that id; one without a subsystem where the ship has no such weapon.
    /// </summary>
    public Hardpoint GetHardpointById(int id)
    {
        Hardpoint hardpoint;
        if (!_hardpoints.TryGetValue(id, out hardpoint))
        {
            hardpoint = new Hardpoint(id, MakeSubsystem(id));
            _hardpoints[id] = hardpoint;
        }
        return hardpoint;
    }

    private ShipSubsystem MakeSubsystem(int id)
    {
        if (_ship == null)
        {
            return null;
        }
        if (id == 0)
        {
            return _ship.MainWeapon != null ? _ship.MainWeapon.Turret : null;
        }
        var weaponIds = _ship.ShipDef != null ? _ship.ShipDef.TurretWeaponIds : new string[0];
        if (id < 0 || id >= weaponIds.Length)
        {
            return null;
        }
        var definitions = ContainerHolder.Container.Resolve<Definitions>();
        WeaponDef def;
        if (!definitions.WeaponDefDict.TryGetValue(weaponIds[id], out def))
        {
            return null;
        }
        return new ShipTurret(new Weapon(def, definitions.GetProjectileDef(def.ProjectileDefId ?? "")));
    }
}
