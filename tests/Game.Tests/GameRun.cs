using System;
using System.IO;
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

        public GameRun()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            EngineLoop.Reset();
        }

        public LoadingScreen Start(Action prepare = null)
        {
            EngineLoop.Reset();
            prepare?.Invoke();
            EngineLoop.SetActiveScene("hangar");
            Initializer.InitOnLevelLoad();
            var loadingScreen = ((GameObject)Object.Instantiate(Resources.Load("LoadingScreen"))).GetComponent<LoadingScreen>();
            Steps(60);
            return loadingScreen;
        }

        public static void Steps(int frames)
        {
            for (var i = 0; i < frames; i++)
            {
                EngineLoop.Step();
            }
        }

        public static MonoBehaviour TopScreen => Object.FindObjectOfType<Gui>()?.TopScreen;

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

        public void Dispose()
        {
            EngineLoop.Reset();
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
