using Newtonsoft.Json;
using UnityEngine;

namespace DraviBex.SharedLogic.Modules
{
    /// <summary>
    /// Battle settings, read from the config's SubmarineSettings.
    /// </summary>
    public class SubmarineSettingsModule : SettingsModuleBase
    {
        /// <summary>
        /// A bot's aim scatters from nothing at this distance from its target ...
        /// </summary>
        public float botAimingMinDistanceScatter;
        /// <summary>
        /// ... to its full radius at this one.
        /// </summary>
        public float botAimingMaxDistanceScatter;

        public SubmarineSettingsModule()
        {
            var asset = Resources.Load<TextAsset>("SubmarineSettings");
            if (asset != null)
            {
                JsonConvert.PopulateObject(asset.text, this);
            }
        }
    }
}
