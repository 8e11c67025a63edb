namespace DraviBex.SharedLogic.Modules
{
    public class PlayerAvatarDef
    {
        public string Id;
    }
}
