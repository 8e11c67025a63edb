/*
 * Provides debug switches that other code reads as static properties. Each switch is set by an
 * immediate-mode GUI toggle drawn inside a debug menu tab. Initialize registers the tab callbacks,
 * loads the fog presets asset from Resources and turns bot spawning on by default. The callbacks
 * run on each GUI pass and write the toggle results straight back into the properties. The fog tab
 * applies one of the asset's FogPreset entries to the scene's RenderSettings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Submarines
{
    [Serializable]
    public class FogPreset
    {
        public Color Color;
        public FogMode Mode;
        public float Start;
        public float End;
        public float Density;
    }

    [CreateAssetMenu(fileName = "FogPreset", menuName = "Fog Parameters", order = 1)]
    public class DebugFogParameters : ScriptableObject
    {
        public List<FogPreset> FogParams;
    }

    static public class DebugParameters
    {
        static public bool EnableDebugBotBehaviour { get; private set; }
        static public int BotBehaviourId { get; private set; }
        static public bool EnablePlayerInvincibility { get; private set; }
        static public bool IgnorePlayerStatuses { get; private set; }
        static public bool SpawnBots { get; private set; }
        static public bool MapSelectionEnabled { get; private set; }

        static DebugFogParameters _fogParams;

        static public void Initialize()
        {
            DebugMenu.DebugMenuController.Instance.AddMenuTab(nameof(PlayerInput), OnPlayerInputMenu);
            DebugMenu.DebugMenuController.Instance.AddMenuTab("Player Settings", OnPlayerSettingsMenu); 
            DebugMenu.DebugMenuController.Instance.AddMenuTab("SpawnBots", OnSpawnBotsTab);
            DebugMenu.DebugMenuController.Instance.AddMenuTab("Fog", OnFogTab);
            DebugMenu.DebugMenuController.Instance.AddMenuTab("MapSelect", OnMapSelect);
            _fogParams = Resources.Load<DebugFogParameters>("FogParams");
            // Bot spawning starts enabled; the other flags keep their default of false or 0 until
            // toggled.
            SpawnBots = true;
        }

        static void OnPlayerInputMenu()
        {
            EnableDebugBotBehaviour = GUILayout.Toggle(EnableDebugBotBehaviour, "Enable debug bot behaviour");
            if (EnableDebugBotBehaviour)
            {
                string behaviourLabel = null;

                // The label is chosen from the value before this frame's slider change, so it
                // shows the mode one GUI pass behind.
                switch (BotBehaviourId)
                {
                    case 0: behaviourLabel = "None"; break;
                    case 1: behaviourLabel = "Horizontal"; break;
                    case 2: behaviourLabel = "Vertical"; break;
                }

                // The cast truncates, so a slider value of 1.7 becomes 1, and 2 is reached only at
                // the slider's right end.
                BotBehaviourId = (int)GUILayout.HorizontalSlider(BotBehaviourId, 0, 2, GUILayout.MaxWidth(200));
                GUILayout.Label("Bot behaviour mode: " + behaviourLabel);
            }
        }

        static void OnPlayerSettingsMenu()
        {
            EnablePlayerInvincibility = GUILayout.Toggle(EnablePlayerInvincibility, "Enable player invincibility");
            IgnorePlayerStatuses = GUILayout.Toggle(IgnorePlayerStatuses, "Ignore player statuses");
        }

        static void OnSpawnBotsTab()
        {
            SpawnBots = GUILayout.Toggle(SpawnBots, "SpawnBots");
        }

        static void OnMapSelect()
        {
            MapSelectionEnabled = GUILayout.Toggle(MapSelectionEnabled, "MapSelectEnabled");
        }
        static void OnFogTab()
        {
            var i = 0;
            foreach (var preset in _fogParams.FogParams)
            {
                // The pre-increment numbers the buttons from 1.
                if (GUILayout.Button("fog preset#" + ++i))
                    SetFogPreset(preset);
            }
        }
        /// <summary>
        /// Copies all five values. In Unity, Linear mode uses the start and end distances, while
        /// the exponential modes use density.
        /// </summary>
        static void SetFogPreset(FogPreset preset)
        {
            RenderSettings.fogColor = preset.Color;
            RenderSettings.fogMode = preset.Mode;
            RenderSettings.fogStartDistance = preset.Start;
            RenderSettings.fogEndDistance = preset.End;
            RenderSettings.fogDensity = preset.Density;
        }
    }
}
