using System;
using System.IO;
using System.Linq;
using DraviBex.UI;
using Submarines;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Starts the game the way the host does, on a data folder of the test's own.
    /// </summary>
    public class GameRun : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The map screen's level, and what its scene holds as the host makes it.
        /// </summary>
        public const string BattleLevel = "capture_bay";
        public static readonly string[] BattlePrefabs = { "MultiplayerBehaviour", "CapturePointsController", "RewardTracker", "UIPanelsBehaviour", "UIObserver", "AllyTeam/UITeamPanel", "EnemyTeam/UITeamPanel", "GridBase", "PathfindMaster", "CtpGameMode", "PW_SpawnSystem", "CameraControl" };

        static GameRun()
        {
            Initializer.OnInitComplete += () =>
            {
                typeof(Gui).GetMethod(nameof(Gui.Show), new[] { typeof(GuiScreenType), typeof(bool) })
                    .MakeGenericMethod(typeof(Initializer).Assembly.GetType("Submarines.UiSubmarineChatWindow"))
                    .Invoke(Gui, new object[] { GuiScreenType.Overlay, false });
                Gui.Show<UiMainScreenController>(GuiScreenType.Overlay);
                Gui.Show<UiBoatMenuController>(GuiScreenType.Screen, false);
            };
        }

        public GameRun()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            EngineLoop.Reset();
        }

        public LoadingScreen Start(Action prepare = null)
        {
            EngineLoop.Reset();
            GooglePlayGames.PlayGamesPlatform.Restart();
            Servers.ChatServer.Start(Resources.Load<PlanetCommanderConfig>(nameof(PlanetCommanderConfig)).ChatServerPort);
            prepare?.Invoke();
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += (scene, mode) =>
            {
                foreach (var prefab in scene.name == BattleLevel ? BattlePrefabs : new string[0])
                {
                    Object.Instantiate(Resources.Load(prefab));
                }
            };
            EngineLoop.SetActiveScene("hangar");
            Initializer.InitOnLevelLoad();
            var loadingScreen = ((GameObject)Object.Instantiate(Resources.Load("LoadingScreen"))).GetComponent<LoadingScreen>();
            foreach (var prefab in new[] { "TutorialStarter", "SubmarineNotificationGui", "UiPlayerPanel", "UIMainMenuButtonsAttention", "UIEnergy", "UiChestPanel", "GooglePlayLoginIntegration" })
            {
                Module<DraviBex.Utils.UpdateProvider>().StartCoroutine(Create(prefab));
            }
            Steps(60);
            return loadingScreen;
        }

        /// <summary>
        /// The hangar's objects that read the profile as they wake or start: made once it exists, after
        /// a denied permission once it is granted.
        /// </summary>
        private static readonly string[] ProfileReaders = { "TutorialStarter", "UiPlayerPanel", "UIMainMenuButtonsAttention", "UIEnergy", "UiChestPanel" };

        private static System.Collections.IEnumerator Create(string prefab)
        {
            while (ProfileReaders.Contains(prefab) && Module<DraviBex.SharedLogicBase.ISharedLogic>() == null)
            {
                yield return null;
            }
            Object.Instantiate(Resources.Load(prefab));
        }

        public static void Steps(int frames)
        {
            for (var i = 0; i < frames; i++)
            {
                EngineLoop.Step();
            }
        }

        /// <summary>
        /// The top dialog, else the top screen.
        /// </summary>
        public static MonoBehaviour Top => Object.FindObjectOfType<Gui>()?.TopDialog ?? Object.FindObjectOfType<Gui>()?.TopScreen;

        public static T Field<T>(object target, string name) where T : class
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (field != null)
                {
                    return field.GetValue(target) as T;
                }
            }
            return null;
        }

        /// <summary>
        /// Starts the game and accepts the agreement where it asks, up to the main menu; the box of
        /// a failed sign-in (the device has no account unless the test gives one) is closed.
        /// </summary>
        public UiMainScreenController StartToMainMenu(Action prepare = null, Action beforeAccept = null)
        {
            Start(prepare);
            beforeAccept?.Invoke();
            if (Top is AgreementPopup)
            {
                Field<UnityEngine.UI.Button>(Top, "_acceptButton").onClick.Invoke();
            }
            Steps(60);
            if (Top is MessageBoxView && Field<TMPro.TextMeshProUGUI>(Top, "_captionTMP").text == "Google Play")
            {
                Tap(Top, "_buttonA");
            }
            return Object.FindObjectOfType<UiMainScreenController>();
        }

        /// <summary>
        /// The object at a path of field names, list indexes and child names, as the host reads
        /// a tap.
        /// </summary>
        public static GameObject At(object root, string path)
        {
            object target = root;
            foreach (var name in path.Split('.', StringSplitOptions.RemoveEmptyEntries))
            {
                int index;
                var transform = (target as GameObject)?.transform ?? (target as Component)?.transform;
                if (target == null)
                {
                    return null;
                }
                if (target is System.Collections.IList list && int.TryParse(name, out index))
                {
                    target = list[index];
                }
                else if (Field<object>(target, name) is object value)
                {
                    target = value;
                }
                else if (transform != null && int.TryParse(name, out index))
                {
                    target = transform.GetChild(index).gameObject;
                }
                else
                {
                    target = transform?.Find(name)?.gameObject;
                }
            }
            return (target as GameObject) ?? (target as Component)?.gameObject;
        }

        /// <summary>
        /// Taps the button or toggle at the path if it is active and interactable, then lets two
        /// seconds pass; false if it takes no tap.
        /// </summary>
        public static bool Tap(object root, string path)
        {
            var target = At(root, path);
            var selectable = target == null ? null : target.GetComponent<UnityEngine.UI.Selectable>();
            if (selectable == null || !target.activeInHierarchy || !selectable.interactable)
            {
                return false;
            }
            var data = new UnityEngine.EventSystems.PointerEventData();
            foreach (var behaviour in target.GetComponents<MonoBehaviour>())
            {
                (behaviour as UnityEngine.EventSystems.IPointerEnterHandler)?.OnPointerEnter(data);
                (behaviour as UnityEngine.EventSystems.IPointerDownHandler)?.OnPointerDown(data);
                (behaviour as UnityEngine.EventSystems.IPointerUpHandler)?.OnPointerUp(data);
                (behaviour as UnityEngine.EventSystems.IPointerClickHandler)?.OnPointerClick(data);
                (behaviour as UnityEngine.EventSystems.IPointerExitHandler)?.OnPointerExit(data);
            }
            if (selectable is UnityEngine.UI.Toggle toggle)
            {
                toggle.isOn = !toggle.isOn;
            }
            (selectable as UnityEngine.UI.Button)?.onClick.Invoke();
            Steps(60);
            return true;
        }

        /// <summary>
        /// Starts to the main menu of a new profile and clears the start-up pop-ups: the daily
        /// reward taken, the weekly event closed.
        /// </summary>
        public UiMainScreenController ToHangar()
        {
            var main = StartToMainMenu();
            TakeDailyReward();
            Tap(Object.FindObjectOfType<UiEventScreen>(), "_closeButton");
            return main;
        }

        /// <summary>
        /// Takes the day's reward of the daily pop-up that a new profile shows first, and closes it.
        /// </summary>
        public static void TakeDailyReward()
        {
            var daily = Object.FindObjectOfType<DraviBex.SharedLogic.Modules.UiDailyRewards>();
            Tap(daily, "_takeButton");
            Tap(daily, "_onClose");
        }

        /// <summary>
        /// The text of the named text object under the root, shown or not.
        /// </summary>
        public static string Text(Component root, string name)
        {
            return root.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true).First(t => t.name == name).text;
        }

        public static T Module<T>()
        {
            return UnityDI.ContainerHolder.Container.Resolve<T>();
        }

        public static int Money(S.MoneyType type)
        {
            return UnityDI.ContainerHolder.Container.Resolve<DraviBex.SharedLogic.Modules.MoneyModule>().GetAmount(type);
        }

        /// <summary>
        /// What the game prints while the action runs.
        /// </summary>
        public static string Logged(Action action)
        {
            var output = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(output);
            }
            return log.ToString();
        }

        public static void Set(object target, string name, object value)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                var field = type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (field != null)
                {
                    field.SetValue(target, value);
                    return;
                }
            }
        }

        public static Gui Gui => Object.FindObjectOfType<Gui>();

        public void Dispose()
        {
            EngineLoop.Reset();
            Servers.GameServer.Reset();
            Servers.ChatServer.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
            try
            {
                Directory.Delete(DataPath, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
