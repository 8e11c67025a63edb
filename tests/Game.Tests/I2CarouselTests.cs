/*
 * Exercises the I2 localization sample scripts and a recycling scroll list, driving them through
 * GameRun and EngineLoop so that components run frame by frame as they would in a scene. Each test
 * opens a GameRun in a using block and builds GameObjects. It then steps frames or calls handlers
 * directly, and checks the language state, the log or the children of a content transform. The
 * list tests share ListScene, whose Bind callback records every index the carousel binds, so
 * asserts can tell rebinding apart from reuse of pooled items. The current language and the main
 * translation live in static state, which Dispose clears after each test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraviBex.Localization;
using I2.Loc;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
    /// <summary>
    /// The I2 sample scripts and the recycling scroll list, built as a scene would hold them.
    /// </summary>
    public class I2CarouselTests : IDisposable
    {
        // The I2 stand-in's language and translation are the package's own, not the engine's.
        public void Dispose()
        {
            // xUnit calls Dispose after every test, and these two values are static. Without
            // resetting them, a language chosen in one test, such as French, would leak into the
            // next test, which expects to start in English.
            LocalizationManager.CurrentLanguageCode = null;
            Localize.MainTranslation = null;
        }

        /// <summary>
        /// Steps whole frames until Time.time reaches the given second, so the test lands on the
        /// first frame at or after it; if that time has already passed, no frame runs. It relies on
        /// each EngineLoop.Step advancing Time.time, or the loop would not end.
        /// </summary>
        private static void StepTo(float seconds)
        {
            while (Time.time < seconds)
            {
                EngineLoop.Step();
            }
        }

        /// <summary>
        /// Defers the action: the coroutine yields null first, so the action runs on a later resume
        /// rather than when the coroutine is started. This is why callers step frames before
        /// counting.
        /// </summary>
        private static IEnumerator AfterAFrame(Action action)
        {
            yield return null;
            action();
        }

        [Fact]
        public void LanguageButtonsSwitchToListedLanguagesOnly()
        {
            using (new GameRun())
            {
                // The changer only switches to languages the manager lists. Here that is English
                // and French, with English current at start.
                var changer = new GameObject("Languages").AddComponent<tk2dChangeLanguage>();
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
                Assert.Equal(new List<string> { "English", "French" }, LocalizationManager.GetAllLanguages());
                Assert.Equal("Red", LocalizationManager.GetTermTranslation("Color/Red"));

                changer.SetLanguage_French();
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
                Assert.Equal("fr_FR", LocalizationManager.CurrentLanguageCode);
                Assert.Equal("Rouge", LocalizationManager.GetTermTranslation("Color/Red"));
                Assert.Equal("Rouge", ScriptLocalization.Get("Color/Red"));

                // Spanish is not listed, so the call leaves French current and the translation
                // still in French instead of failing.
                changer.SetLanguage_Spanish();
                Assert.False(LocalizationManager.HasLanguage("Spanish"));
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
                Assert.Equal("Rouge", LocalizationManager.GetTermTranslation("Color/Red"));

                // The game's own localization keeps its locale.
                var game = new LocalizationData();
                Assert.Equal("Red", game.Get("Color/Red"));
                Assert.Equal("OK", game.Get("OK"));
            }
        }

        [Fact]
        public void ASimpleButtonClicksTheLanguageSetterBesideIt()
        {
            using (new GameRun())
            {
                var button = new GameObject("Button");
                var simple = button.AddComponent<SimpleButton>();
                // The language setter sits on the same GameObject as the button, and OnMouseUp
                // reaches it there, as the switch to French shows.
                button.AddComponent<dfSetLanguage>().Language = "French";
                simple.OnMouseUp();
                Assert.Equal("French", LocalizationManager.CurrentLanguage);

                // A button with no setter beside it must do nothing: no Error or Exception in the
                // log, and the language left at French.
                var alone = new GameObject("Alone").AddComponent<SimpleButton>();
                var log = GameRun.Logged(() => alone.OnMouseUp());
                Assert.DoesNotContain("Error", log);
                Assert.DoesNotContain("Exception", log);
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
            }
        }

        [Fact]
        public void TheNotificationCallbackFillsThePlayerColour()
        {
            using (new GameRun())
            {
                var notification = new GameObject("Notification").AddComponent<CallbackNotification>();
                // The {PLAYER_COLOR} placeholder is replaced by the colour term in the current
                // language: Red in English, and Rouge after the switch to French below.
                Localize.MainTranslation = "Team {PLAYER_COLOR} wins";
                notification.OnModifyLocalization();
                Assert.Equal("Team Red wins", Localize.MainTranslation);

                // An empty translation stays empty rather than gaining a colour.
                Localize.MainTranslation = "";
                notification.OnModifyLocalization();
                Assert.Equal("", Localize.MainTranslation);

                LocalizationManager.CurrentLanguage = "French";
                Localize.MainTranslation = "Team {PLAYER_COLOR} wins";
                notification.OnModifyLocalization();
                Assert.Equal("Team Rouge wins", Localize.MainTranslation);
            }
        }

        [Fact]
        public void ALocalizedStringLogsItsTranslation()
        {
            using (new GameRun())
            {
                // On its first frame the example logs two translations, one per line: Play, then
                // Quit.
                new GameObject("Example").AddComponent<Example_LocalizedString>();
                var log = GameRun.Logged(() => GameRun.Steps(1));
                Assert.Equal("Play" + Environment.NewLine + "Quit" + Environment.NewLine, log);
                // A plain string converts to LocalizedString as a term name and back to string as
                // its translation, so Term2 reads Quit.
                Assert.Equal("Quit", (string)(LocalizedString)"Term2");
            }
        }

        [Fact]
        public void GlobalParametersAnswerTheirExactNames()
        {
            using (new GameRun())
            {
                RegisterGlobalParameters parameters = new GameObject("Parameters").AddComponent<GlobalParametersExample>();
                // Parameter names match exactly, spaces included as in NUM PLAYERS, and case
                // counts: lowercase winner finds nothing and returns null.
                Assert.Equal("Morgan", parameters.GetParameterValue("WINNER"));
                Assert.Equal("5", parameters.GetParameterValue("NUM PLAYERS"));
                Assert.Null(parameters.GetParameterValue("winner"));
            }
        }

        [Fact]
        public void ABundleManagerRegistersOnceWhileEnabled()
        {
            using (new GameRun())
            {
                var manager = new GameObject("Bundles").AddComponent<RegisterBundlesManager>();
                // In Unity, AddComponent on an active object already runs OnEnable, so this second
                // call checks that the manager is added to the ResourceManager list only once.
                manager.OnEnable();
                Assert.Equal(1, ResourceManager.pInstance.mBundleManagers.Count(m => ReferenceEquals(m, manager)));

                // Disabling the component must take the manager back out of the list.
                manager.enabled = false;
                Assert.DoesNotContain(manager, ResourceManager.pInstance.mBundleManagers);
            }
        }

        [Fact]
        public void CoroutineManagersKeepOneHiddenHost()
        {
            using (new GameRun())
            {
                var ran = 0;
                // Two starts must still leave just one host, named _Coroutiner and hidden with
                // HideAndDontSave so it stays out of the hierarchy and out of scene saves.
                I2.CoroutineManager.Start(AfterAFrame(() => ran++));
                I2.CoroutineManager.Start(AfterAFrame(() => ran++));
                var hosts = Object.FindObjectsOfType<I2.CoroutineManager>();
                Assert.Single(hosts);
                Assert.Equal("_Coroutiner", hosts[0].name);
                Assert.Equal(HideFlags.HideAndDontSave, hosts[0].gameObject.hideFlags);
                // Each coroutine yields once before its action, so both counts are checked only
                // after stepping frames.
                GameRun.Steps(2);
                Assert.Equal(2, ran);

                // The host must outlive a scene load. Unity's overloaded != is false for a
                // destroyed object, so this proves the host survived; it then still runs a
                // coroutine without a second host appearing.
                SceneManager.LoadScene("battle");
                Assert.True(hosts[0] != null);
                I2.CoroutineManager.Start(AfterAFrame(() => ran++));
                GameRun.Steps(2);
                Assert.Equal(3, ran);
                Assert.Single(Object.FindObjectsOfType<I2.CoroutineManager>());

                // The translation coroutine manager in I2.Loc is a separate singleton: pInstance
                // returns the same object each time, named GoogleTranslation, with exactly one
                // instance.
                var translation = I2.Loc.CoroutineManager.pInstance;
                Assert.Same(translation, I2.Loc.CoroutineManager.pInstance);
                Assert.Equal("GoogleTranslation", translation.name);
                Assert.Single(Object.FindObjectsOfType<I2.Loc.CoroutineManager>());
            }
        }

        [Fact]
        public void ToggleLanguageSwitchesEveryThreeSeconds()
        {
            using (new GameRun())
            {
                // The toggle moves to the next listed language every three seconds of Time.time:
                // still English at 2.9, French at 3.1 and through 5.9, then English again by 6.2.
                new GameObject("Toggle").AddComponent<ToggleLanguage>();
                StepTo(2.9f);
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
                StepTo(3.1f);
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
                Assert.Equal("Rouge", LocalizationManager.GetTermTranslation("Color/Red"));
                StepTo(5.9f);
                Assert.Equal("French", LocalizationManager.CurrentLanguage);
                StepTo(6.2f);
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
            }
        }

        [Fact]
        public void ToggleLanguageTakesAnUnlistedLanguageToEnglish()
        {
            using (new GameRun())
            {
                // Setting a code with no listed language leaves CurrentLanguage null. From there,
                // the first toggle lands on English, whose code is en_US.
                LocalizationManager.CurrentLanguageCode = "es_ES";
                Assert.Null(LocalizationManager.CurrentLanguage);
                new GameObject("Toggle").AddComponent<ToggleLanguage>();
                StepTo(3.1f);
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
                Assert.Equal("en_US", LocalizationManager.CurrentLanguageCode);
            }
        }

        [Fact]
        public void ToggleLanguageWrapsPastTheLastLanguage()
        {
            using (new GameRun())
            {
                // French is the last listed language, so the next toggle wraps round to English.
                LocalizationManager.CurrentLanguage = "French";
                new GameObject("Toggle").AddComponent<ToggleLanguage>();
                StepTo(3.1f);
                Assert.Equal("English", LocalizationManager.CurrentLanguage);
            }
        }

        /// <summary>
        /// A vertical list as a scene holds it: the scroll view (viewport 400 high, its origin at
        /// the top), the content sized to the pool's six rows and laid out in cells 90 high, 10
        /// apart, a scrollbar, and an inactive item template with a label inside its cell.
        /// </summary>
        private class ListScene
        {
            /// <summary>
            /// Every index passed to Bind, in call order. Tests clear it to see only the bindings a
            /// later call makes.
            /// </summary>
            public readonly List<int> Bound = new List<int>();
            public Carousel Carousel;
            public CarouselScrollRect Scroll;
            public RectTransform Content;
            public GameObject Prefab;

            /// <summary>
            /// Top-left pivots make a larger content y scroll toward later rows. With cells 90 high
            /// and spacing 10 the row pitch is 100, so the 400-high viewport shows four rows at a
            /// time.
            /// </summary>
            public ListScene()
            {
                var root = new GameObject("Carousel", typeof(RectTransform));
                Scroll = root.AddComponent<CarouselScrollRect>();
                var viewport = (RectTransform)new GameObject("Viewport", typeof(RectTransform)).transform;
                viewport.SetParent(root.transform, false);
                viewport.pivot = new Vector2(0f, 1f);
                viewport.sizeDelta = new Vector2(300f, 400f);
                Content = (RectTransform)new GameObject("Content", typeof(RectTransform)).transform;
                Content.SetParent(viewport, false);
                Content.pivot = new Vector2(0f, 1f);
                Content.sizeDelta = new Vector2(300f, 600f);
                var grid = Content.gameObject.AddComponent<GridLayoutGroup>();
                grid.cellSize = new Vector2(300f, 90f);
                grid.spacing = new Vector2(0f, 10f);
                grid.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
                grid.constraintCount = 1;
                Scroll.viewport = viewport;
                Scroll.content = Content;
                Scroll.verticalScrollbar = new GameObject("Scrollbar").AddComponent<Scrollbar>();
                Carousel = root.AddComponent<Carousel>();

                Prefab = new GameObject("Item", typeof(RectTransform));
                var label = (RectTransform)new GameObject("Label").AddComponent<Text>().transform;
                label.SetParent(Prefab.transform, false);
                label.sizeDelta = new Vector2(280f, 80f);
                // The template stays inactive. The carousel's copies are active, as
                // CarouselTestShowsOneItem checks while the template stays off.
                Prefab.SetActive(false);
            }

            /// <summary>
            /// The bind callback names the item after its element index, which is what Items and
            /// Names compare, and records that index.
            /// </summary>
            public void Bind(GameObject item, int index)
            {
                item.name = "Item(" + index + ")";
                Bound.Add(index);
            }

            /// <summary>
            /// Child names in sibling order, which is the order the grid lays the rows out from the
            /// top.
            /// </summary>
            public string[] Items()
            {
                return Content.Cast<Transform>().Select(t => t.name).ToArray();
            }

            /// <summary>
            /// Moves the content by dy, then steps one frame, repeated, so the carousel sees each
            /// new position; a positive dy scrolls toward later rows.
            /// </summary>
            public void Drag(float dy, int frames)
            {
                for (var i = 0; i < frames; i++)
                {
                    Content.anchoredPosition += new Vector2(0f, dy);
                    EngineLoop.Step();
                }
            }
        }

        /// <summary>
        /// Expected item names for an inclusive range: Names(1, 6) gives Item(1) to Item(6), six
        /// names.
        /// </summary>
        private static string[] Names(int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Select(i => "Item(" + i + ")").ToArray();
        }

        [Fact]
        public void CarouselTestShowsOneItem()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                // CarouselTest initializes the carousel when the frame runs. After one step it
                // shows a single item whose label reads its own name.
                scene.Carousel.gameObject.AddComponent<CarouselTest>().prefab = scene.Prefab;
                GameRun.Steps(1);

                Assert.True(scene.Carousel.Initialized);
                Assert.Equal(new[] { "Item(0)" }, scene.Items());
                Assert.Equal("Item(0)", scene.Content.GetChild(0).GetComponentInChildren<Text>().text);
                Assert.True(scene.Content.GetChild(0).gameObject.activeSelf);
                Assert.False(scene.Prefab.activeSelf);
            }
        }

        [Fact]
        public void ACarouselPoolsTheRowsThatFitTheViewport()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                // Init binds only a pool's worth of items even for 50 elements: six rows, indexes
                // 0 to 5.
                scene.Carousel.Init(50, scene.Prefab, scene.Bind);

                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, scene.Bound);
                Assert.Equal(Names(0, 5), scene.Items());
                // The scrollbar size is the viewport over the whole list: 400 / (50 rows × 100) =
                // 0.08. A value of 1 is the top.
                Assert.Equal(0.08f, scene.Scroll.verticalScrollbar.size, 4);
                Assert.Equal(1f, scene.Scroll.verticalScrollbar.value);

                GameRun.Steps(1);
                // After a layout frame the grid centres row 1 in its cell: x is 300 / 2 = 150 and
                // y is −(100 + 90 / 2) = −145. Stepping must not rebind, so the count stays six.
                Assert.Equal(new Vector2(150f, -145f), ((RectTransform)scene.Content.GetChild(1)).anchoredPosition);
                Assert.Equal(6, scene.Bound.Count);
            }
        }

        [Fact]
        public void ScrollingPastARowRecyclesTheEndItem()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                scene.Carousel.Init(50, scene.Prefab, scene.Bind);
                GameRun.Steps(1);
                var top = scene.Content.GetChild(0).gameObject;

                // Up by a full row: nothing moves yet.
                scene.Drag(20f, 5);
                Assert.Same(top, scene.Content.GetChild(0).gameObject);
                // Five drags of 20 reach exactly one row pitch, 100, which the carousel does not
                // yet treat as past the row.
                Assert.Equal(100f, scene.Content.anchoredPosition.y, 3);

                // Past it: the top item goes last, bound to the next element, and the content comes back a row.
                scene.Drag(20f, 1);
                Assert.Same(top, scene.Content.GetChild(5).gameObject);
                Assert.Equal(Names(1, 6), scene.Items());
                Assert.Equal(6, scene.Bound.Last());
                // 120 less the 100-unit row gives 20.
                Assert.Equal(20f, scene.Content.anchoredPosition.y, 3);

                // Down: the last item comes back first, bound to the first element, the content up a row.
                scene.Drag(-20f, 1);
                Assert.Same(top, scene.Content.GetChild(0).gameObject);
                Assert.Equal(Names(0, 5), scene.Items());
                Assert.Equal(0, scene.Bound.Last());
                // Dropping to 0 brings the content up 100 again. The count of eight is six from
                // Init plus one bind per recycle.
                Assert.Equal(100f, scene.Content.anchoredPosition.y, 3);
                Assert.Equal(8, scene.Bound.Count);
            }
        }

        [Fact]
        public void RefreshBindsTheWindowEndingAtThePosition()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                scene.Carousel.Init(50, scene.Prefab, scene.Bind);
                scene.Bound.Clear();
                // Sets the private position index directly. Refresh then binds the six-row window
                // that ends at it: 10 − 5 = 5 up to 10.
                GameRun.Set(scene.Carousel, "positionIndex", 10);

                scene.Carousel.Refresh();

                Assert.Equal(new[] { 5, 6, 7, 8, 9, 10 }, scene.Bound);
                Assert.Equal(Names(5, 10), scene.Items());
            }
        }

        [Fact]
        public void RefreshOnAShortListStartsFromZeroAtTheTop()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                scene.Carousel.Init(3, scene.Prefab, scene.Bind);
                Assert.Equal(new[] { 0, 1, 2 }, scene.Bound);
                // With three elements every row fits the viewport, so dragging binds nothing more.
                scene.Drag(50f, 1);
                Assert.Equal(3, scene.Bound.Count);
                scene.Bound.Clear();

                scene.Carousel.Refresh();

                Assert.Equal(new[] { 0, 1, 2 }, scene.Bound);
                // On a list shorter than the viewport, Refresh rebinds from 0 and puts the content
                // back at the top.
                Assert.Equal(Vector2.zero, scene.Content.anchoredPosition);
            }
        }

        [Fact]
        public void SetElementsCountRebuildsOnlyAcrossThePoolSize()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                scene.Carousel.Init(50, scene.Prefab, scene.Bind);
                var pool = scene.Content.Cast<Transform>().Select(t => t.gameObject).ToArray();
                scene.Bound.Clear();

                // Going from 50 to 40 elements still needs all six rows, so the same pooled
                // objects stay and nothing is rebound.
                scene.Carousel.SetElementsCount(40);
                Assert.Empty(scene.Bound);
                Assert.Equal(pool, scene.Content.Cast<Transform>().Select(t => t.gameObject).ToArray());

                // Dropping to 3, below the six-row pool, rebuilds it. The old items are destroyed,
                // so Unity's overloaded == null holds for each, and three new ones bind 0 to 2.
                scene.Carousel.SetElementsCount(3);
                Assert.Equal(new[] { 0, 1, 2 }, scene.Bound);
                Assert.Equal(Names(0, 2), scene.Items());
                Assert.All(pool, item => Assert.True(item == null));
            }
        }

        [Fact]
        public void ScrollingToTheEndAndShrinkingBindOnlyListedElements()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                scene.Carousel.Init(8, scene.Prefab, scene.Bind);
                GameRun.Steps(1);

                // Thirty drags of 20 ask for 600 units, more than the list holds. With eight
                // elements the window stops at the last one, showing 2 to 7.
                scene.Drag(20f, 30);
                Assert.Equal(7, scene.Bound.Max());
                Assert.Equal(Names(2, 7), scene.Items());

                // After shrinking to 7, Refresh binds the window ending at the last remaining
                // element, 1 to 6, so no index past 6 is bound.
                scene.Carousel.SetElementsCount(7);
                scene.Bound.Clear();
                scene.Carousel.Refresh();
                Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, scene.Bound);
            }
        }

        [Fact]
        public void AShortPoolFollowsTheElementCount()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                scene.Carousel.Init(2, scene.Prefab, scene.Bind);

                // A pool built for two elements grows to four when the count rises, since four
                // rows still fit the 400-high viewport.
                scene.Carousel.SetElementsCount(4);
                Assert.Equal(Names(0, 3), scene.Items());

                // Shrinking back to two leaves only two items, bound to 0 and 1.
                scene.Carousel.SetElementsCount(2);
                scene.Bound.Clear();
                scene.Carousel.Refresh();
                Assert.Equal(new[] { 0, 1 }, scene.Bound);
                Assert.Equal(Names(0, 1), scene.Items());
            }
        }

        [Fact]
        public void SetElementsCountBeforeInitLogsAnError()
        {
            using (new GameRun())
            {
                var scene = new ListScene();
                // Before Init the call only logs this error. It does not initialize the carousel
                // and creates no children.
                var log = GameRun.Logged(() => scene.Carousel.SetElementsCount(5));
                Assert.Contains("Carousel is not initialized, call Init() first.", log);
                Assert.False(scene.Carousel.Initialized);
                Assert.Equal(0, scene.Content.childCount);
            }
        }
    }
}
