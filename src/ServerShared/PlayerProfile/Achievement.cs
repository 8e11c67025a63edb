namespace ServerShared.PlayerProfile
{
    /// <summary>
    /// A medal worn in a public profile: its def and the slot it is in.
    /// </summary>
    public class Achievement
    {
        public string DefId;
        public int SlotId;
    }
}
