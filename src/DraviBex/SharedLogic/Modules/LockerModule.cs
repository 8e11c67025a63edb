using UnityDI;

namespace DraviBex.SharedLogic.Modules
{
    public class LockerModule
    {
        /// <summary>
        /// Whether some submarine on sale is not owned yet.
        /// </summary>
        public bool UnlockedSubmarines()
        {
            var owned = ContainerHolder.Container.Resolve<SubmarinesModule>().GetAllSubmarines();
            return ContainerHolder.Container.Resolve<Definitions>().SubmarineDefs.Exists(def => !owned.Exists(x => x.ItemId == def.Id));
        }
    }
}
