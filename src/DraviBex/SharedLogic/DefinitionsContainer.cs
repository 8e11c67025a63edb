using DraviBex.SharedLogic.Defs;
using GoogleSpreadsheet;
using UnityDI;
using UnityEngine;

namespace DraviBex.SharedLogic
{
    /// <summary>
    /// Holds the definitions in use. It starts with empty ones, so Defs can be read before the
    /// config is loaded.
    /// </summary>
    public class DefinitionsContainer : MonoBehaviour
    {
        private readonly PseudoDefinitions _defs = new CurrentDefinitions();

        public Definitions SharedLogicDefs { get; set; } = new Definitions();

        public LocalizationDefContainer LocalizationDefContainer { get; } = new LocalizationDefContainer();

        /// <summary>
        /// Reads the definitions registered when it is asked, so a reference taken before the
        /// config is loaded still sees the loaded tables.
        /// </summary>
        public PseudoDefinitions Defs => _defs;

        private class CurrentDefinitions : PseudoDefinitions
        {
            public override ShipDef GetShipDef(string id)
            {
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                return definitions == null ? null : definitions.GetShipDef(id);
            }

            public override ProjectileDef GetProjectileDef(string id)
            {
                var definitions = ContainerHolder.Container.Resolve<Definitions>();
                return definitions == null ? null : definitions.GetProjectileDef(id);
            }
        }
    }
}
