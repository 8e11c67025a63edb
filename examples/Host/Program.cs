// The engine's part for the game: the first scene, the start-up methods, what each scene holds,
// the frames, and the player's taps read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DraviBex.UI;
using Submarines;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    // The prefabs each scene would hold, the fewest that the start needs.
    private static readonly Dictionary<string, string[]> ScenePrefabs = new Dictionary<string, string[]>
    {
        { "hangar", new[] { "LoadingScreen", "TutorialStarter", "SubmarineNotificationGui", "UiPlayerPanel", "UIMainMenuButtonsAttention", "UIEnergy", "UiChestPanel", "GooglePlayLoginIntegration" } },
        // The map screen's level: the match's settings first, the two team panels from their folders.
        { "capture_bay", new[] { "MultiplayerBehaviour", "CapturePointsController", "RewardTracker", "UIPanelsBehaviour", "UIObserver", "AllyTeam/UITeamPanel", "EnemyTeam/UITeamPanel", "GridBase", "PathfindMaster", "CtpGameMode", "PW_SpawnSystem", "CameraControl" } }
    };

    // The hangar's objects that read the profile as they wake or start: made once it exists, after a
    // denied permission once it is granted.
    private static readonly string[] ProfileReaders = { "TutorialStarter", "UiPlayerPanel", "UIMainMenuButtonsAttention", "UIEnergy", "UiChestPanel" };

    private const int FramesPerStep = 60;
    private static readonly List<MonoBehaviour> SceneScreens = new List<MonoBehaviour>();
    private static readonly HashSet<string> Shown = new HashSet<string>();
    private static HashSet<int> Visible = new HashSet<int>();

    public static int Main()
    {
        Servers.ChatServer.Start(Resources.Load<PlanetCommanderConfig>(nameof(PlanetCommanderConfig)).ChatServerPort);
        Initializer.OnInitComplete += () =>
        {
            Console.WriteLine("Startup complete");
            var gui = Object.FindObjectOfType<Gui>();
            // The hangar's chat window, kept by Gui for Gui.Get and hidden till shown, under the main screen.
            var chatWindow = typeof(Gui).GetMethod(nameof(Gui.Show), new[] { typeof(GuiScreenType), typeof(bool) })
                .MakeGenericMethod(typeof(Initializer).Assembly.GetType("Submarines.UiSubmarineChatWindow"))
                .Invoke(gui, new object[] { GuiScreenType.Overlay, false });
            SceneScreens.Add((MonoBehaviour)chatWindow);
            // The main screen over the boat menu, as the main screen restores it when no screen is left.
            gui.Show<UiMainScreenController>(GuiScreenType.Overlay);
            gui.Show<UiBoatMenuController>(GuiScreenType.Screen, false);
        };
        SceneManager.sceneLoaded += (scene, mode) => CreateSceneObjects(scene.name);
        EngineLoop.SetActiveScene("hangar");
        RunInitializeMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
        CreateSceneObjects("hangar");
        RunInitializeMethods(RuntimeInitializeLoadType.AfterSceneLoad);
        Step();

        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // An empty line lets a step of frames pass.
            if (line.Trim().Length == 0)
            {
                Step();
                continue;
            }
            Console.WriteLine("> " + line);
            KeyCode key;
            var typed = line.IndexOf('=');
            if (line.StartsWith("Debug/"))
            {
                var tab = line.Trim().Substring("Debug/".Length).Split(new[] { '/' }, 2);
                DebugMenu.DebugMenuController.Instance.Draw(tab[0], tab.Length > 1 ? tab[1] : null);
            }
            else if (typed > 0)
            {
                TypeText(line.Substring(0, typed).Trim(), line.Substring(typed + 1));
            }
            else if (Enum.TryParse(line.Trim(), out key))
            {
                Input.Press(key);
            }
            else
            {
                Tap(line.Trim());
            }
            Step();
        }
        Step();
        Servers.ChatServer.Stop();
        return 0;
    }

    private static void RunInitializeMethods(RuntimeInitializeLoadType loadType)
    {
        var methods = typeof(Initializer).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == loadType);
        foreach (var method in methods)
        {
            method.Invoke(null, null);
        }
    }

    private static void CreateSceneObjects(string scene)
    {
        string[] prefabs;
        if (!ScenePrefabs.TryGetValue(scene, out prefabs))
        {
            return;
        }
        foreach (var prefab in prefabs)
        {
            UnityDI.ContainerHolder.Container.Resolve<DraviBex.Utils.UpdateProvider>().StartCoroutine(Create(prefab));
        }
    }

    private static System.Collections.IEnumerator Create(string prefab)
    {
        while (ProfileReaders.Contains(prefab) && UnityDI.ContainerHolder.Container.Resolve<DraviBex.SharedLogicBase.ISharedLogic>() == null)
        {
            yield return null;
        }
        var instance = (GameObject)Object.Instantiate(Resources.Load(prefab));
        SceneScreens.Add(instance.GetComponents<MonoBehaviour>().First(c => c.GetType().Name == System.IO.Path.GetFileName(prefab)));
    }

    private static void Step()
    {
        // The game ends after the frame in which it asks to quit.
        for (var i = 0; i < FramesPerStep && !Application.quitRequested; i++)
        {
            EngineLoop.Step();
        }
        PrintTexts();
    }

    /// <summary>
    /// The showing pop-up first, then the top dialog, the top screen, the top overlay, then the
    /// objects of the scene.
    /// </summary>
    private static IEnumerable<MonoBehaviour> Screens()
    {
        var notifications = Object.FindObjectOfType<NotificationGui>();
        var popUp = notifications == null ? null : FindField(typeof(NotificationGui), "_activeScreen").GetValue(notifications) as GameObject;
        if (popUp != null)
        {
            yield return popUp.GetComponents<MonoBehaviour>().First();
        }
        var gui = Object.FindObjectOfType<Gui>();
        foreach (var screen in new[] { gui?.TopDialog, gui?.TopScreen, gui?.TopOverlay }.Where(s => s != null))
        {
            yield return screen;
        }
        foreach (var screen in SceneScreens.Where(s => s != null))
        {
            yield return screen;
        }
    }

    /// <summary>
    /// Each part of the path is a field, a list index or a child object's name. The tap reaches
    /// the pointer handlers, then the button or the toggle there, if it is active and interactable.
    /// </summary>
    private static void Tap(string path)
    {
        var gameObject = Find(path, g => g.GetComponent<Selectable>() == null || g.GetComponent<Selectable>().interactable);
        if (gameObject == null)
        {
            Console.WriteLine("No button at " + path);
            return;
        }
        PointerEvents(gameObject);
        var toggle = gameObject.GetComponent<Toggle>();
        if (toggle != null)
        {
            toggle.isOn = !toggle.isOn;
        }
        gameObject.GetComponent<Button>()?.onClick.Invoke();
    }

    /// <summary>
    /// Types the text into the input field at the path and ends the edit.
    /// </summary>
    private static void TypeText(string path, string text)
    {
        var inputField = Find(path, g => g.GetComponent<InputField>() != null && g.GetComponent<InputField>().interactable)?.GetComponent<InputField>();
        if (inputField == null)
        {
            Console.WriteLine("No input field at " + path);
            return;
        }
        inputField.text = text;
        inputField.onEndEdit.Invoke(inputField.text);
    }

    /// <summary>
    /// The first active object at the path, sought screen by screen, that can take the input.
    /// </summary>
    private static GameObject Find(string path, Func<GameObject, bool> takesInput)
    {
        foreach (var screen in Screens())
        {
            object target = screen;
            foreach (var name in path.Split('.'))
            {
                target = Part(target, name);
            }
            var gameObject = (target as GameObject) ?? (target as Component)?.gameObject;
            if (gameObject != null && gameObject.activeInHierarchy && takesInput(gameObject))
            {
                return gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// What a finger's touch sends the object's components: enter, down, up, click, exit.
    /// </summary>
    private static void PointerEvents(GameObject target)
    {
        var data = new PointerEventData();
        var behaviours = target.GetComponents<MonoBehaviour>();
        foreach (var handler in behaviours.OfType<IPointerEnterHandler>())
        {
            handler.OnPointerEnter(data);
        }
        foreach (var handler in behaviours.OfType<IPointerDownHandler>())
        {
            handler.OnPointerDown(data);
        }
        foreach (var handler in behaviours.OfType<IPointerUpHandler>())
        {
            handler.OnPointerUp(data);
        }
        foreach (var handler in behaviours.OfType<IPointerClickHandler>())
        {
            handler.OnPointerClick(data);
        }
        foreach (var handler in behaviours.OfType<IPointerExitHandler>())
        {
            handler.OnPointerExit(data);
        }
    }

    private static object Part(object target, string name)
    {
        int index;
        if (target is System.Collections.IList list && int.TryParse(name, out index))
        {
            return index < list.Count ? list[index] : null;
        }
        var field = target == null ? null : FindField(target.GetType(), name);
        if (field != null)
        {
            return field.GetValue(target);
        }
        var transform = (target as GameObject)?.transform ?? (target as Component)?.transform;
        // A field of another component on the object reached, as prefab data names one.
        var holder = transform?.GetComponents<Component>().FirstOrDefault(c => FindField(c.GetType(), name) != null);
        if (holder != null)
        {
            return FindField(holder.GetType(), name).GetValue(holder);
        }
        if (transform != null && int.TryParse(name, out index))
        {
            return index < transform.childCount ? transform.GetChild(index).gameObject : null;
        }
        return transform == null ? null : transform.Find(name)?.gameObject;
    }

    private static FieldInfo FindField(Type type, string name)
    {
        for (; type != null; type = type.BaseType)
        {
            var field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
            {
                return field;
            }
        }
        return null;
    }

    /// <summary>
    /// Prints each screen as it comes into view and each visible text of the open screens once it appears
    /// or changes.
    /// </summary>
    private static void PrintTexts()
    {
        var visible = new HashSet<int>();
        foreach (var screen in Screens().Where(s => !SceneScreens.Contains(s)))
        {
            visible.Add(screen.GetInstanceID());
            if (!Visible.Contains(screen.GetInstanceID()))
            {
                Console.WriteLine("Showing " + screen.name);
            }
        }
        Visible = visible;
        foreach (var screen in Screens())
        {
            var texts = screen.GetComponentsInChildren<TextMeshProUGUI>().Select(t => (t.gameObject, t.text))
                .Concat(screen.GetComponentsInChildren<Text>().Select(t => (t.gameObject, t.text)));
            foreach (var (textObject, text) in texts)
            {
                var line = "[" + screen.name + "] " + textObject.name + ": " + text;
                if (textObject.activeInHierarchy && !string.IsNullOrEmpty(text) && Shown.Add(line))
                {
                    Console.WriteLine(line);
                }
            }
        }
    }
}
