namespace PlayerProfile.Sources
{
    /// <summary>
    /// Told each time the player's profile is saved.
    /// </summary>
    public interface IProfileStorageCallback
    {
        void OnProfileSaved();
    }
}
