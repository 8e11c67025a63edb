using GoogleSpreadsheet;
using UnityEngine;

namespace DraviBex.SharedLogic
{
    /// <summary>
    /// Holds the definitions in use. It starts with empty ones, so Defs can be read before the
    /// config is loaded.
    /// </summary>
    public class DefinitionsContainer : MonoBehaviour
    {
        public Definitions SharedLogicDefs { get; set; } = new Definitions();

        public LocalizationDefContainer LocalizationDefContainer { get; } = new LocalizationDefContainer();

        public PseudoDefinitions Defs => SharedLogicDefs;
    }
}
