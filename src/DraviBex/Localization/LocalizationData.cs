using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace DraviBex.Localization
{
    /// <summary>
    /// Terms per locale, read from Resources/Localization/terms. A key with no text in the current
    /// locale is returned as it is.
    /// </summary>
    public class LocalizationData : ILocalization
    {
        private Dictionary<string, Dictionary<string, string>> _terms;
        private string _currentLocale;

        public event Action OnChangeLocale;

        public string CurrentLocale
        {
            get
            {
                if (_currentLocale == null)
                {
                    ChooseCurrentLocale();
                }
                return _currentLocale;
            }
            set
            {
                // The first choice is no change: texts are not drawn before it.
                var chosen = _currentLocale != null;
                _currentLocale = value;
                if (chosen && OnChangeLocale != null)
                {
                    OnChangeLocale();
                }
            }
        }

        protected virtual void ChooseCurrentLocale()
        {
            CurrentLocale = "en_US";
        }

        public string Get(string key)
        {
            if (_terms == null)
            {
                var asset = Resources.Load<TextAsset>("Localization/terms");
                _terms = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(asset.text);
            }
            Dictionary<string, string> terms;
            string text;
            return _terms.TryGetValue(CurrentLocale, out terms) && terms.TryGetValue(key, out text) ? text : key;
        }
    }
}
