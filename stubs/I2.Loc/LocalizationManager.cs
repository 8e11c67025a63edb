// Stands in for the I2 Localization manager: the languages, the current one and the terms' translations.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        // Name and code of each language, in the order of Localization/languages.
        private static List<KeyValuePair<string, string>> _languages;
        // Terms by language code, from Localization/terms: the same file the game's own localization reads.
        private static Dictionary<string, Dictionary<string, string>> _terms;
        private static string _currentCode;

        /// <summary>
        /// The first language's code until one is set; setting null goes back to it.
        /// </summary>
        public static string CurrentLanguageCode
        {
            get { return _currentCode ?? (Languages().Count > 0 ? Languages()[0].Value : null); }
            set { _currentCode = value; }
        }

        /// <summary>
        /// The name of the current language, null when its code is not listed. A name that is not
        /// listed changes nothing.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                string code = CurrentLanguageCode;
                foreach (KeyValuePair<string, string> language in Languages())
                {
                    if (language.Value == code)
                    {
                        return language.Key;
                    }
                }
                return null;
            }
            set
            {
                foreach (KeyValuePair<string, string> language in Languages())
                {
                    if (language.Key == value)
                    {
                        _currentCode = language.Value;
                    }
                }
            }
        }

        public static bool HasLanguage(string language)
        {
            return Languages().Exists(l => l.Key == language);
        }

        public static List<string> GetAllLanguages()
        {
            return Languages().ConvertAll(l => l.Key);
        }

        /// <summary>
        /// The term's text in the current language; a term missing there comes back as the term
        /// itself, so callers that format the text still get a string.
        /// </summary>
        public static string GetTermTranslation(string term)
        {
            if (_terms == null)
            {
                var asset = Resources.Load<TextAsset>("Localization/terms");
                _terms = asset == null
                    ? new Dictionary<string, Dictionary<string, string>>()
                    : JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text);
            }
            string text;
            Dictionary<string, string> language;
            if (term != null && CurrentLanguageCode != null && _terms.TryGetValue(CurrentLanguageCode, out language)
                && language.TryGetValue(term, out text))
            {
                return text;
            }
            return term;
        }

        private static List<KeyValuePair<string, string>> Languages()
        {
            if (_languages == null)
            {
                var languages = new List<KeyValuePair<string, string>>();
                var asset = Resources.Load<TextAsset>("Localization/languages");
                if (asset != null)
                {
                    foreach (JProperty language in JObject.Parse(asset.text).Properties())
                    {
                        languages.Add(new KeyValuePair<string, string>(language.Name, (string)language.Value));
                    }
                }
                _languages = languages;
            }
            return _languages;
        }
    }
}
