using System.Collections.Generic;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class ConsumableModuleState
    {
        public string CurrentEmblemId;
        /// <summary>
        /// Every copy of a module held in storage, not fitted to a submarine.
        /// </summary>
        public List<ConsumableModuleItem> Storage = new List<ConsumableModuleItem>();
    }
}
