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
}
