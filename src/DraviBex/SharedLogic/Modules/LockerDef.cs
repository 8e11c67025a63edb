namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Keeps the tagged submarines locked until the player owns the LockDefId submarine at level
    /// LockValue.
    /// </summary>
    public class LockerDef
    {
        public string Tag;
        public string LockDefId;
        public int LockValue;
    }
}
