/*
 * Loads the JSON definitions once and shares them through both the DefinitionsContainer and the DI
 * container.
 */
using DraviBex.SharedLogic;
using DraviBex.TaskQueueLib;
using Newtonsoft.Json;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    /// <summary>
    /// Reads the game definitions from Resources into the DefinitionsContainer and registers them.
    /// </summary>
    public class TaskLoadConfig : Task
    {
        [Dependency]
        private DefinitionsContainer _definitionsContainer;

        public override void Run()
        {
            // BuildUp fills _definitionsContainer here, so this must come before the assignment
            // below or that field is still null.
            ContainerHolder.Container.BuildUp(this);
            // With no TextAsset named Definitions, Load returns null and reading its text throws,
            // so OnComplete is never called.
            var asset = Resources.Load<TextAsset>("Definitions");
            var definitions = JsonConvert.DeserializeObject<Definitions>(asset.text);
            _definitionsContainer.SharedLogicDefs = definitions;
            // Later Resolve<Definitions>() calls, as in UiBoatInfoBase and Utilities, get this
            // same instance.
            ContainerHolder.Container.RegisterInstance(definitions);
            OnComplete(this);
        }
    }
}
