using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// The part of a ship that takes damage; health does not go below 0.
/// </summary>
public class Fireable : MonoBehaviour
{
    public ObscuredInt Health;

    public void DamageLocally(DamageBase damage)
    {
        Health = Mathf.Max(0, Health - Mathf.RoundToInt(damage.Value));
    }
}
