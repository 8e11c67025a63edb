/*
 * Drives the debug menu by calling DebugMenuController.Instance.Draw with a tab name and an
 * optional control label. Each test reads what the draw prints through GameRun.Logged, then checks
 * the debug parameters and render settings that the controls changed. Every test runs inside its
 * own GameRun, which is disposed at the end.
 */
using DebugMenu;
using Submarines;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DebugMenuTests
    {
        /// <summary>
        /// With no label, the tab only lists its controls and their current values. With a label,
        /// the matching control acts before the listing is printed, so the returned text already
        /// shows the result.
        /// </summary>
        private static string Draw(string tab, string label = null)
        {
            return GameRun.Logged(() => DebugMenuController.Instance.Draw(tab, label));
        }

        [Fact]
        public void TheSpawnBotsToggleFlipsAndAFogPresetSetsTheFog()
        {
            using (var run = new GameRun())
            {
                run.StartToMainMenu();

                Assert.Contains("[Debug/SpawnBots] SpawnBots: True", Draw("SpawnBots"));
                // A second draw with the control's own label flips the toggle from True to False.
                // The printed line already reads the new value, and DebugParameters.SpawnBots
                // holds it as well.
                Assert.Contains("[Debug/SpawnBots] SpawnBots: False", Draw("SpawnBots", "SpawnBots"));
                Assert.False(DebugParameters.SpawnBots);

                var fog = Draw("Fog");
                Assert.Contains("[Debug/Fog] fog preset#1", fog);
                Assert.Contains("[Debug/Fog] fog preset#2", fog);
                Draw("Fog", "fog preset#2");
                Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
                Assert.Equal(new Color(30 / 255f, 58 / 255f, 90 / 255f), RenderSettings.fogColor);
                Assert.Equal(20f, RenderSettings.fogStartDistance);
                Assert.Equal(150f, RenderSettings.fogEndDistance);
                Assert.Equal(0.03f, RenderSettings.fogDensity);
            }
        }

        [Fact]
        public void ATabThatIsNotThereIsNamed()
        {
            using (var run = new GameRun())
            {
                run.Start();

                Assert.Contains("No debug tab NoSuchTab", Draw("NoSuchTab"));
                // A label that no control in an existing tab carries is reported with both the
                // label and the tab. Fog lists only preset#1 and preset#2, so preset#3 is missing.
                Assert.Contains("No control fog preset#3 in debug tab Fog", Draw("Fog", "fog preset#3"));
            }
        }

        [Fact]
        public void AToggleFlipsOnlyOnItsOwnLabelAndTheFogAssetIsOfTheAskedType()
        {
            using (var run = new GameRun())
            {
                run.Start();

                Draw("Player Settings", "Ignore player statuses");
                Assert.True(DebugParameters.IgnorePlayerStatuses);
                Assert.False(DebugParameters.EnablePlayerInvincibility);
                // "Enable player" is only the start of another control's label, so it flips
                // nothing; a toggle reacts only to its full label. The next draw flips "Ignore
                // player statuses" back to the value the test found.
                Draw("Player Settings", "Enable player");
                Assert.False(DebugParameters.EnablePlayerInvincibility);
                Draw("Player Settings", "Ignore player statuses");

                // The typed load gives the fog asset with its two presets. The untyped load of the
                // same resource name gives a TextAsset instead.
                Assert.Equal(2, Resources.Load<DebugFogParameters>("FogParams").FogParams.Count);
                Assert.IsType<TextAsset>(Resources.Load("FogParams"));
            }
        }
    }
}
