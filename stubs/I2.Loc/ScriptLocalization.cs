// Stands in for I2 Localization's term lookup from scripts.
namespace I2.Loc
{
    public static class ScriptLocalization
    {
        /// <summary>
        /// The term's text in the current language, or the term itself where that language lacks it.
        /// </summary>
        public static string Get(string term)
        {
            return LocalizationManager.GetTermTranslation(term);
        }
    }
}
