// Stands in for I2 Localization's term lookup, reading the game's terms file.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace I2.Loc
{
    public static class ScriptLocalization
    {
        private static Dictionary<string, Dictionary<string, string>> _terms;

        /// <summary>
        /// A term missing from the current language (en_US when unset) comes back as the term
        /// itself, so callers that format the text still get a string.
        /// </summary>
        public static string Get(string term)
        {
            if (_terms == null)
            {
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "terms.json");
                _terms = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                    : new Dictionary<string, Dictionary<string, string>>();
            }
            string text;
            Dictionary<string, string> language;
            if (term != null && _terms.TryGetValue(LocalizationManager.CurrentLanguageCode ?? "en_US", out language)
                && language.TryGetValue(term, out text))
            {
                return text;
            }
            return term;
        }
    }
}
