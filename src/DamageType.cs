/// <summary>
/// A damage type enum that declares no members.
/// </summary>
public enum DamageType
{
}
