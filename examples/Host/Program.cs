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
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    // The prefabs each scene would hold, the fewest that the jobs need.
    private static readonly Dictionary<string, string[]> ScenePrefabs = new Dictionary<string, string[]>
    {
        { "hangar", new[] { "LoadingScreen", "TutorialStarter" } }
    };

    private const int FramesPerStep = 60;
    private static readonly List<MonoBehaviour> SceneScreens = new List<MonoBehaviour>();
    private static readonly HashSet<string> Shown = new HashSet<string>();

    public static int Main()
    {
        Initializer.OnInitComplete += () => Console.WriteLine("Startup complete");
        SceneManager.sceneLoaded += (scene, mode) => CreateSceneObjects(scene.name);
        EngineLoop.SetActiveScene("hangar");
        RunInitializeMethods(RuntimeInitializeLoadType.BeforeSceneLoad);
        CreateSceneObjects("hangar");
        RunInitializeMethods(RuntimeInitializeLoadType.AfterSceneLoad);
        Step();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            KeyCode key;
            if (Enum.TryParse(line.Trim(), out key))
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
            var instance = (GameObject)Object.Instantiate(Resources.Load(prefab));
            SceneScreens.Add(instance.GetComponents<MonoBehaviour>().First(c => c.GetType().Name == prefab));
        }
    }

    private static void Step()
    {
        for (var i = 0; i < FramesPerStep; i++)
        {
            EngineLoop.Step();
        }
        PrintTexts();
    }

    /// <summary>
    /// The top of the screen stack first (a pop-up or dialog), then the screen under it, then the
    /// objects of the scene.
    /// </summary>
    private static IEnumerable<MonoBehaviour> Screens()
    {
        var gui = Object.FindObjectOfType<Gui>();
        if (gui != null && gui.TopScreen != null)
        {
            yield return gui.TopScreen;
        }
        foreach (var screen in SceneScreens.Where(s => s != null))
        {
            yield return screen;
        }
    }

    private static void Tap(string path)
    {
        foreach (var screen in Screens())
        {
            object target = screen;
            foreach (var name in path.Split('.'))
            {
                var field = target == null ? null : FindField(target.GetType(), name);
                target = field?.GetValue(target);
            }
            var button = target as Button ?? (target as GameObject)?.GetComponent<Button>() ?? (target as Component)?.GetComponent<Button>();
            if (button != null)
            {
                button.onClick.Invoke();
                return;
            }
        }
        Console.WriteLine("No button at " + path);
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
    /// Prints each visible text of the open screens once it appears or changes.
    /// </summary>
    private static void PrintTexts()
    {
        var top = Object.FindObjectOfType<Gui>()?.TopScreen;
        if (top != null && Shown.Add("screen " + top.GetInstanceID()))
        {
            Console.WriteLine("Showing " + top.name);
        }
        foreach (var screen in Screens())
        {
            foreach (var text in screen.GetComponentsInChildren<TextMeshProUGUI>())
            {
                var line = "[" + screen.name + "] " + text.name + ": " + text.text;
                if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text) && Shown.Add(line))
                {
                    Console.WriteLine(line);
                }
            }
        }
    }
}
