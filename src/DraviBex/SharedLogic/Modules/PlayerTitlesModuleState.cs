using System.Collections.Generic;

namespace DraviBex.SharedLogic.Modules
{
    public class PlayerTitlesModuleState
    {
        /// <summary>
        /// The id of the title shown; null for none.
        /// </summary>
        public string Title;
        public List<string> UnlockedTitles = new List<string>();
    }
}
