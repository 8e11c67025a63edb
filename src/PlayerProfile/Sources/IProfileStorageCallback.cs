namespace PlayerProfile.Sources
{
    public interface IProfileStorageCallback
    {
    }
}
