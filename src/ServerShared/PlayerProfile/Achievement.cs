namespace ServerShared.PlayerProfile
{
    public class Achievement
    {
    }
}
