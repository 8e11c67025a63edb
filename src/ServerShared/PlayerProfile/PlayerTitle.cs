namespace ServerShared.PlayerProfile
{
    /// <summary>
    /// The title shown in a public profile.
    /// </summary>
    public class PlayerTitle
    {
        public string DefId;
    }
}
