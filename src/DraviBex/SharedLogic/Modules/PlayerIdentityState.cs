namespace DraviBex.SharedLogic.Modules
{
    public class PlayerIdentityState
    {
        public string Secret;
        public string PlayerName;
    }
}
