using DraviBex.SharedLogic.Defs;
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

    public Fireable Fireable
    {
        get { return GetComponent<Fireable>(); }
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
