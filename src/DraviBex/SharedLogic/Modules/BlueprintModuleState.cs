using System.Collections.Generic;
using S;

namespace DraviBex.SharedLogic.Modules
{
    public class BlueprintModuleState
    {
        /// <summary>
        /// One entry for each blueprint type and tier held.
        /// </summary>
        public List<SubmarineBlueprintItem> Blueprints = new List<SubmarineBlueprintItem>();
    }
}
