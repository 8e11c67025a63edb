namespace DraviBex.SharedLogic.Defs
{
    public enum SubSystemControlType
    {
    }

    public enum WeaponShootHandleType
    {
    }
}
