/*
 * Lookup of text by key under a locale the implementation reports.
 */
namespace DraviBex.Localization
{
    public interface ILocalization
    {
        string CurrentLocale { get; }

        string Get(string key);
    }
}
