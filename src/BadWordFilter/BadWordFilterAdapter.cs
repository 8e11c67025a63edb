/*
 * Finds web links and listed words in a text, replaces each match with asterisks of the same
 * length, and counts the matches per reason in a fresh dictionary. The word list loads from
 * Resources when first needed and becomes one case-insensitive pattern, which is then kept. Links
 * are masked before words, so the word pattern only sees the masked text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace BadWordFilter
{
    /// <summary>
    /// Filters player texts against the word list in Resources/BadWordFilter/badwords (one word a
    /// line, matched anywhere, case ignored) and against web links. The reasons are "badWords"
    /// and "links"; every language uses the same list.
    /// </summary>
    public class BadWordFilterAdapter : MonoBehaviour, IBadWordFilter
    {
        public const string BadWordsReason = "badWords";
        public const string LinksReason = "links";

        private const string WordListPath = "BadWordFilter/badwords";

        private static readonly Regex LinkPattern = new Regex(@"(https?://|www\.)\S+|\b[\w-]+\.(com|net|org|ru|io)\b", RegexOptions.IgnoreCase);

        private Regex _badWordPattern;

        public Dictionary<string, int> Filter(ref string text, SystemLanguage language)
        {
            // Both keys are present before any matching, so callers can read either count even for
            // an empty or null text.
            var result = new Dictionary<string, int> { { BadWordsReason, 0 }, { LinksReason, 0 } };
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            // Masking links first means a listed word inside a link is starred and counted only
            // under "links", since the word pattern then meets asterisks.
            text = Mask(LinkPattern, text, LinksReason, result);
            var badWords = BadWordPattern;
            if (badWords != null)
            {
                text = Mask(badWords, text, BadWordsReason, result);
            }
            return result;
        }

        private Regex BadWordPattern
        {
            get
            {
                // Only a built pattern is cached; a missing or empty list returns null and is
                // looked up again on the next call.
                if (_badWordPattern == null)
                {
                    var asset = Resources.Load<TextAsset>(WordListPath);
                    var words = asset == null
                        ? new string[0]
                        : asset.text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(w => w.Trim()).Where(w => w.Length > 0).ToArray();
                    if (words.Length == 0)
                    {
                        return null;
                    }
                    // Each word is escaped so characters such as "." or "+" match literally; at
                    // any position the alternation takes the earliest listed word that matches
                    // there.
                    _badWordPattern = new Regex(string.Join("|", words.Select(Regex.Escape)), RegexOptions.IgnoreCase);
                }
                return _badWordPattern;
            }
        }

        private static string Mask(Regex pattern, string text, string reason, Dictionary<string, int> counts)
        {
            return pattern.Replace(text, match =>
            {
                counts[reason]++;
                return new string('*', match.Length);
            });
        }
    }
}
