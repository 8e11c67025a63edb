/*
 * Checks UI rules inside a GameRun that is disposed when each test ends: the pop-up queue, the
 * screen history behind the back button, a fading canvas group, grid and text scalers, localized
 * labels, a toggle-driven canvas group and the tutorial loader button. Tests that look up scene
 * objects call run.Start() first, and those that build their own objects do not. Private fields
 * are written and read by name through GameRun.Set and GameRun.Field, so renaming such a field
 * breaks a test only when it runs. GameRun.Steps(n) is used wherever the asserted effect needs
 * more than the immediate call.
 */
using System.Collections.Generic;
using System.Linq;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using PlanetCommander;
using S;
using Submarines;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    public class MenuRuleTests
    {
        [Fact]
        public void PopUpsShowOneAtATimeTypeAfterType()
        {
            using (var run = new GameRun())
            {
                run.Start();
                var notifications = Object.FindObjectOfType<SubmarineNotificationGui>();

                var first = notifications.Show<UiLeagueResultMenu>();
                var second = notifications.Show<UiLeagueResultMenu>();
                var levelUp = notifications.Show<UiLevelUpScreen>();

                Assert.True(first.gameObject.activeSelf);
                Assert.False(second.gameObject.activeSelf);
                Assert.False(levelUp.gameObject.activeSelf);
                // The count is 2 although only one league menu is hidden, so the active menu is
                // still counted among the queued menus of its type until it is closed.
                Assert.Equal(2, notifications.GetQueued<UiLeagueResultMenu>().Count());

                notifications.Close(first);
                Assert.True(second.gameObject.activeSelf);
                Assert.Single(notifications.GetQueued<UiLeagueResultMenu>());
                notifications.Close(second);
                // The level-up screen, queued last, waits until every league result ahead of it
                // has been closed.
                Assert.True(levelUp.gameObject.activeSelf);
                Assert.Empty(notifications.GetQueued<UiLeagueResultMenu>());
            }
        }

        [Fact]
        public void BackClosesOnlyScreensOpenedIntoTheHistoryAndShowsTheOneUnder()
        {
            using (var run = new GameRun())
            {
                run.Start();
                var gui = GameRun.Gui;
                var changes = new List<string>();
                // A null side is written as "-", so the first entry "->UISettings" records a
                // change from no screen.
                gui.OnChangeScreen += (from, to) => changes.Add((from == null ? "-" : from.name) + ">" + (to == null ? "-" : to.name));
                var back = new GameObject("back").AddComponent<UiBackButton>();

                // The second back press relies on the false argument: a screen shown this way is
                // not closed by back, while Matchmaking2, shown with defaults, is.
                var settings = gui.Show<UISettings>(GuiScreenType.Screen, false);
                var matchmaking = gui.Show<Matchmaking2>();
                Assert.False(settings.gameObject.activeSelf);

                // Back destroys the top screen rather than hiding it, since no Matchmaking2 object
                // is left, and it reactivates the screen under it.
                back.OnPointerClick(new PointerEventData());
                Assert.Null(Object.FindObjectOfType<Matchmaking2>());
                Assert.Same(settings, gui.TopScreen);
                Assert.True(settings.gameObject.activeSelf);

                back.OnPointerClick(new PointerEventData());
                Assert.Same(settings, gui.TopScreen);
                // The refused second back press added no entry.
                Assert.Equal(new[] { "->UISettings", "UISettings>Matchmaking2", "Matchmaking2>UISettings" }, changes);

                gui.Hide<UISettings>();
                Assert.Null(gui.TopScreen);
                // Hide leaves no top screen, yet showing UISettings again returns the same object,
                // so the hidden screen is kept.
                Assert.Same(settings, gui.Show<UISettings>());
            }
        }

        [Fact]
        public void TheBackgroundFadesInAndGoesInactiveOnceFadedOut()
        {
            using (new GameRun())
            {
                var fader = new GameObject("fader").AddComponent<SubmarinesCanvasGroupFader>();
                fader.SetActiveNow(false);

                fader.SetActive(true);
                GameRun.Steps(3);
                Assert.True(fader.gameObject.activeSelf);
                // The field is read as object and cast. It must be 0.5 to two decimals after 3
                // steps and exactly 1 after 13, which ties the fade speed to the step length.
                Assert.Equal(0.5f, (float)GameRun.Field<object>(fader, "_currentValue"), 2);
                GameRun.Steps(10);
                Assert.Equal(1f, (float)GameRun.Field<object>(fader, "_currentValue"));

                fader.SetActive(false);
                GameRun.Steps(3);
                // Fading out keeps the object active until the fade ends, and only then is it
                // deactivated.
                Assert.True(fader.gameObject.activeSelf);
                GameRun.Steps(10);
                Assert.False(fader.gameObject.activeSelf);

                fader.SetActiveNow(true);
                Assert.True(fader.gameObject.activeSelf);
                Assert.Equal(1f, (float)GameRun.Field<object>(fader, "_currentValue"));
            }
        }

        [Fact]
        public void ScalersFitTheParentAndTheText()
        {
            using (new GameRun())
            {
                var parent = new GameObject("parent").AddComponent<RectTransform>();
                // Worked width: 500 minus 20+20 padding minus two 10-wide gaps leaves 440, and 440
                // over 3 columns is 146.67. Keeping the 100x50 proportion makes the height 73.33.
                parent.sizeDelta = new Vector2(500, 300);
                var grid = new GameObject("grid").AddComponent<GridLayoutGroup>();
                grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                grid.constraintCount = 3;
                grid.spacing = new Vector2(10, 10);
                grid.padding = new RectOffset { left = 20, right = 20 };
                grid.cellSize = new Vector2(100, 50);
                var scaler = grid.gameObject.AddComponent<UIGridScaler>();
                GameRun.Set(scaler, "_parent", parent);
                GameRun.Set(scaler, "_saveProprtion", true);

                var label = new GameObject("label").AddComponent<Text>();
                label.fontSize = 30;
                label.text = new string('x', 20);
                var target = label.gameObject.AddComponent<RectTransform>();
                target.sizeDelta = new Vector2(150, 40);
                // Added by type name from the assembly holding UiPlayerPanel, so if the class is
                // renamed or moved, GetType returns null and AddComponent fails.
                var textScaler = label.gameObject.AddComponent(typeof(UiPlayerPanel).Assembly.GetType("Submarines.UiLightTextScaler"));
                GameRun.Set(textScaler, "_targetTransform", target);
                // The same RectTransform serves as target and parent. After one step its width
                // becomes 300 for twenty characters at size 30, while the height of 40 is kept.
                GameRun.Set(textScaler, "_parent", target);

                GameRun.Steps(1);

                Assert.Equal(146.67f, grid.cellSize.x, 2);
                Assert.Equal(73.33f, grid.cellSize.y, 2);
                Assert.Equal(new Vector2(300, 40), target.sizeDelta);

                grid.constraint = GridLayoutGroup.Constraint.FixedRowCount;
                grid.padding = new RectOffset { top = 10, bottom = 10 };
                GameRun.Set(scaler, "_saveProprtion", false);
                // In row mode with top and bottom padding of 10, 300 minus 20 minus two 10-wide
                // gaps is 260, and 260 over 3 rows is 86.67. The width is left at 146.67 from the
                // first pass.
                scaler.SetSize();
                Assert.Equal(new Vector2(146.67f, 86.67f), grid.cellSize, new Vector2Comparer());
            }
        }

        /// <summary>
        /// Compares each axis within 0.01. GetHashCode is the same for every vector, so equality
        /// rests on Equals alone.
        /// </summary>
        private class Vector2Comparer : IEqualityComparer<Vector2>
        {
            public bool Equals(Vector2 a, Vector2 b)
            {
                return Mathf.Abs(a.x - b.x) < 0.01f && Mathf.Abs(a.y - b.y) < 0.01f;
            }

            public int GetHashCode(Vector2 v)
            {
                return 0;
            }
        }

        [Fact]
        public void LabelsFollowTheLocaleAndTheSlider()
        {
            using (var run = new GameRun())
            {
                run.Start();
                var localization = ContainerHolder.Container.Resolve<LocalizationData>();
                var text = new GameObject("label").AddComponent<TextMeshProUGUI>();
                var localize = text.gameObject.AddComponent<LocalizeTextmeshProUGUI>();

                localize.Key = "None";
                // In the starting locale the key "None" shows "Cancel", and setting Icon puts a
                // "<sprite index=3> " prefix before it.
                Assert.Equal("Cancel", text.text);
                localize.Icon = "3";
                Assert.Equal("<sprite index=3> Cancel", text.text);
                // In the starting locale SetLenght and SetMass convert their input, and after the
                // switch to de_DE both return it unchanged.
                Assert.Equal(328.08f, ValueLocalization.SetLenght(100), 2);
                Assert.Equal(1000f, ValueLocalization.SetMass(1016.05f), 2);

                // Setting CurrentLocale alone refreshes the label and keeps the icon prefix,
                // without Key being set again.
                localization.CurrentLocale = "de_DE";
                Assert.Equal("<sprite index=3> None", text.text);
                Assert.Equal(100f, ValueLocalization.SetLenght(100));
                Assert.Equal(1016.05f, ValueLocalization.SetMass(1016.05f));

                var slider = new GameObject("slider").AddComponent<Slider>();
                slider.value = 0.456f;
                var view = slider.gameObject.AddComponent<UiSliderValueView>();
                GameRun.Set(view, "_slider", slider);
                GameRun.Set(view, "_valueText", text);
                view.SetValueText();
                // The view shows the slider value as a whole percent: 0.456 gives 45.6, which
                // rounds to "46". This is written over the label's localized text.
                Assert.Equal("46", text.text);
            }
        }

        [Fact]
        public void ATogglesGroupHidesAndBlocksNothingWhileOff()
        {
            using (new GameRun())
            {
                var toggle = new GameObject("toggle").AddComponent<Toggle>();
                var group = toggle.gameObject.AddComponent<CanvasGroup>();
                var handler = toggle.gameObject.AddComponent<UISimpleToggleHandler>();
                GameRun.Set(handler, "_canvasGroup", group);

                // The toggle is turned on first so that turning it off is a real change that
                // raises its event, whatever its starting state.
                toggle.isOn = true;
                toggle.isOn = false;

                Assert.Equal(0f, group.alpha);
                Assert.False(group.interactable);
                Assert.False(group.blocksRaycasts);
            }
        }

        [Fact]
        public void ATutorialReplaysOnlyOnceCompletedAndLoadsOnce()
        {
            using (var run = new GameRun())
            {
                run.Start();
                var loaded = new List<string>();
                UnityEngine.Events.UnityAction<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded.Add(scene.name + " " + mode);
                SceneManager.sceneLoaded += onLoaded;
                var button = new GameObject("tutorial").AddComponent<Button>();
                var loader = button.gameObject.AddComponent<UITutorialLoaderButton>();
                GameRun.Set(loader, "_tutorialId", TutorialType.stage1);
                // Turning the object off and on makes the loader check again on enable. While
                // stage1 is not completed, the button stays non-interactable.
                button.gameObject.SetActive(false);
                button.gameObject.SetActive(true);
                Assert.False(button.interactable);

                // Marking stage1 completed in the module's private State is what lets the next
                // enable leave the button interactable.
                GameRun.Field<TutorialState>(ContainerHolder.Container.Resolve<TutorialModule>(), "State").Completed.Add("stage1");
                button.gameObject.SetActive(false);
                button.gameObject.SetActive(true);
                Assert.True(button.interactable);

                button.onClick.Invoke();
                // The click disables the button at once, before any scene has loaded. The scene
                // arrives after one step, loaded additively.
                Assert.False(button.interactable);
                Assert.Empty(loaded);
                GameRun.Steps(1);
                // sceneLoaded is a static event, so the handler is removed before the assert.
                // Otherwise a failing assert would leave it attached for later tests.
                SceneManager.sceneLoaded -= onLoaded;
                Assert.Equal(new[] { "stage1 Additive" }, loaded);
            }
        }
    }
}
