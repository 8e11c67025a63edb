namespace DraviBex.SharedLogic.Modules
{
    public class PirateBoxResult
    {
        public int BonusSoft;
    }
}
