namespace DraviBex.SharedLogic.Modules
{
    public enum SubmarineType
    {
        Attack,
        Heavy,
        Light
    }
}
