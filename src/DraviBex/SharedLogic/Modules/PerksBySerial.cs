namespace DraviBex.SharedLogic.Modules
{
    public class PerksBySerial
    {
    }
}
