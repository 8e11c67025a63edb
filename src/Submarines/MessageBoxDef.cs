/*
 * Describes a message box to open: its texts, icon name, two labeled button actions, prefab name,
 * tap-anywhere action, and show-ID and auto-hide flags.
 */
using DraviBex;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using TMPro;
using UnityEngine;
using StringLocalizationDefinition = System.String;

namespace Submarines
{
    public class MessageBoxDef
    {
        public string Caption = "Caption"; 
        public string Description = "Description";

        public string Icon = "";
        
        public string ButtonALabel = "";
        /// <summary>
        /// Button actions default to empty lambdas, so they can be invoked without a null check.
        /// </summary>
        public System.Action ButtonAAction = () => {};

        public string ButtonBLabel = "";
        public System.Action ButtonBAction = () => {};

        public string Prefab = "MessageBoxScreen";
        
        public System.Action TapAnywhereAction = null;
        public bool ShowID;

        public bool AutoHide = true;
    }
}
