namespace DraviBex.SharedLogic.Modules
{
    public class PlayerTitleDef
    {
        /// <summary>
        /// Also the localization key of the title's text.
        /// </summary>
        public string Id;
        /// <summary>
        /// Whether a new profile holds the title.
        /// </summary>
        public bool UnlockedAtStart;
    }
}
