namespace S
{
    public class BattleResult
    {
    }
}
