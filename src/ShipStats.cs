using System;

/// <summary>
/// A resistance scales the least roll that lets a status through; 1 leaves it as defined.
/// </summary>
[Serializable]
public class ShipStats
{
    public float DepressurizationResistance = 1f;
    public float FireResistance = 1f;
    public float TurbineMalfunctionResistance = 1f;
    /// <summary>
    /// Scales how fast the ship's weapons aim; 1 as defined.
    /// </summary>
    public float AimingSpeedScale = 1f;
}
