/*
 * Tests GameSettings loading and saving, the typed setting wrappers, touch tracking in
 * VerticalThrottleControl and the formatting of TypedLogger. Finger builds a single touch, and
 * Frame installs a set of touches and steps the engine once, so each Frame call is one frame of
 * input. Values reads the applied music, sound and graphics values as a tuple for compact
 * comparisons. The settings tests clear or reload the cached settings because the cache is static.
 */
using System;
using System.IO;
using MessagePack;
using PlanetCommander;
using Submarines;
using Tools.GameSettings;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SettingsThrottleLoggerTests
    {
        private static Touch Finger(int id, float x, float y, TouchPhase phase)
        {
            return new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
        }

        private static void Frame(params Touch[] touches)
        {
            Input.SetTouches(touches);
            EngineLoop.Step();
        }

        private static (bool, bool, int) Values(GameSettingsState state)
        {
            return (state.MusicEnabled.AppliedValue, state.SoundEnabled.AppliedValue, state.GraphicsLevel.AppliedValue);
        }

        // GameSettings loads once a process: the other test that reads it drops what it loaded.
        [Fact]
        public void ABrokenSettingsFileGivesTheDefaultsAndASaveKeepsWhatIsApplied()
        {
            using (var run = new GameRun())
            {
                Directory.CreateDirectory(run.DataPath);
                // A file that fails to deserialize is written before the first load. Loading must
                // log an error line and fall back to the defaults (true, true, 2).
                File.WriteAllBytes(Path.Combine(run.DataPath, GameSettings.SettingsFileName), new byte[] { 0xC1 });
                GameSettingsState settings = null;

                Assert.Contains("Error: ", GameRun.Logged(() => settings = GameSettings.Settings));
                Assert.Equal((true, true, 2), Values(settings));

                // SetValue returns true here because each value actually changes.
                Assert.True(settings.MusicEnabled.SetValue(false));
                Assert.True(settings.GraphicsLevel.SetValue(1));
                GameSettings.Save();
                var bytes = File.ReadAllBytes(GameSettings.SettingsFilePath);

                // The saved bytes are pinned exactly and must read back as the applied values
                // (false, true, 1).
                Assert.Equal(new byte[] { 0x91, 0x93, 0xC2, 0xC3, 0x01 }, bytes);
                Assert.Equal((false, true, 1), Values(MessagePackSerializer.Deserialize<GameSettingsState>(bytes)));
                // The second input deserializes with graphics at its default of 2.
                Assert.Equal((false, false, 2), Values(MessagePackSerializer.Deserialize<GameSettingsState>(new byte[] { 0x91, 0x92, 0xC2, 0xC2 })));
            }
        }

        [Fact]
        public void SettingsSaveInANewDataFolderAndAreReadBackOnTheNextRun()
        {
            using (var run = new GameRun())
            {
                // The private static cache is cleared through reflection so that Settings loads
                // from disk. It is cleared again in finally, so later tests do not inherit this
                // test's settings.
                var loaded = typeof(GameSettings).GetField("_Settings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
                loaded.SetValue(null, null);
                try
                {
                    Assert.True(GameSettings.Settings.SoundEnabled.SetValue(false));
                    GameSettings.Save();
                    loaded.SetValue(null, null);

                    // After reloading, only sound differs from the defaults.
                    Assert.Equal((true, false, 2), Values(GameSettings.Settings));
                }
                finally
                {
                    loaded.SetValue(null, null);
                }
            }
        }

        [Fact]
        public void ASettingReadAsAByteTakesItsOwnType()
        {
            var level = new ImmediateSetting<int>(2);
            // A raw byte is converted to the setting's own int type. The raw getter then returns a
            // boxed int, and setting the same value again returns false.
            level.SetAppliedValueRaw((byte)1);
            Assert.Equal(1, level.AppliedValue);
            Assert.Equal((object)1, level.GetAppliedValueRaw());
            Assert.False(level.SetValue(1));

            var pending = new GameSetting<int>(2);
            // A GameSetting only stages the value: AppliedValue stays 2 until ApplyValue is
            // called.
            Assert.True(pending.SetValue(0));
            Assert.Equal(2, pending.AppliedValue);
            pending.ApplyValue();
            Assert.Equal(0, pending.AppliedValue);
        }

        [Fact]
        public void TheThrottleFollowsTheFingerThatBeganOnIt()
        {
            using (new GameRun())
            {
                var detector = new GameObject("Detector").AddComponent<RectTransform>();
                // With the default centre pivot, the detector spans x 0 to 200 and y 0 to 400. A
                // touch at x = 500 misses it and a touch at x = 150 hits it.
                detector.sizeDelta = new Vector2(200, 400);
                detector.position = new Vector3(100, 200, 0);
                var throttle = new GameObject("Throttle").AddComponent<VerticalThrottleControl>();
                detector.SetParent(throttle.transform);
                GameRun.Set(throttle, "_detector", detector);
                var drags = 0;
                throttle.OnStartDrag.AddListener(() => drags++);
                EngineLoop.Step();

                Frame(Finger(3, 500, 300, TouchPhase.Began));
                Assert.False(throttle.Pressed());

                Frame(Finger(3, 150, 300, TouchPhase.Began));
                Assert.True(throttle.Pressed());
                // Finger 4 begins inside the detector while finger 3 is held, yet finger 4 ending
                // does not release the throttle and adds no drag.
                Frame(Finger(3, 150, 320, TouchPhase.Moved), Finger(4, 120, 250, TouchPhase.Began));
                Frame(Finger(3, 150, 320, TouchPhase.Stationary), Finger(4, 120, 250, TouchPhase.Ended));
                Assert.True(throttle.Pressed());
                Assert.Equal(1, drags);
                // The release happens only when the finger that began the press ends.
                Frame(Finger(3, 150, 320, TouchPhase.Ended));
                Assert.False(throttle.Pressed());

                Frame(Finger(5, 150, 300, TouchPhase.Began));
                Assert.True(throttle.Pressed());
                // Disabling the component makes Pressed false at once. The drag count of 2 covers
                // finger 3's press and finger 5's.
                throttle.enabled = false;
                Assert.False(throttle.Pressed());
                Assert.Equal(2, drags);
            }
        }

        [Fact]
        public void TheTypedLoggerTagsItsLinesAndLeavesExceptionsAndUnformattedTextAlone()
        {
            using (new GameRun())
            {
                var ads = new TypedLogger<object>("Ads");
                var log = GameRun.Logged(() =>
                {
                    // A logger without a tag uses the type's full name and prefixes warnings with
                    // "Warning: ".
                    new TypedLogger<GameSettingsState>().LogWarning("low");
                    ads.LogFormat(LogType.Log, "{0} of {1}", 2, 5);
                    ads.LogException(new InvalidOperationException("boom"));
                    // A lone null argument binds to the params array itself, so no arguments are
                    // passed and the text stays unformatted as "{0} left".
                    ads.LogFormat(LogType.Log, "{0} left", null);
                });

                Assert.Equal(new[]
                {
                    "Warning: Tools.GameSettings.GameSettingsState: low",
                    "Ads: 2 of 5",
                    "Exception: System.InvalidOperationException: boom",
                    "Ads: {0} left"
                }, log.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }
}
