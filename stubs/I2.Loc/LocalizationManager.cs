// Stands in for the I2 Localization manager's current language.
namespace I2.Loc
{
    public static class LocalizationManager
    {
        public static string CurrentLanguageCode { get; set; }
    }
}
