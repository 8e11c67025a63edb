namespace ServerShared.PlayerProfile
{
    public class PlayerTitle
    {
    }
}
