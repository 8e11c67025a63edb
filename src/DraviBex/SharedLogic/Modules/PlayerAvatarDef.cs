namespace DraviBex.SharedLogic.Modules
{
    public class PlayerAvatarDef
    {
        /// <summary>
        /// Also the name of the avatar's sprite.
        /// </summary>
        public string Id;
        /// <summary>
        /// Whether a new profile holds the avatar.
        /// </summary>
        public bool UnlockedAtStart;
    }
}
