using System.Collections.Generic;
using UnityEngine;

namespace BadWordFilter
{
    public interface IBadWordFilter
    {
        /// <summary>
        /// Masks what the text must not hold and answers, for each reason, how many matches it
        /// had; a clean text gives every reason 0.
        /// </summary>
        Dictionary<string, int> Filter(ref string text, SystemLanguage language);
    }
}
