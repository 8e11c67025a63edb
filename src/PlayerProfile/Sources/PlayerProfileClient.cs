namespace PlayerProfile.Sources
{
    public class PlayerProfileClient : IProfileStorageCallback
    {
    }
}
