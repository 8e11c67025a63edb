// Stand-in for the engine's scene management.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }

        public bool isLoaded
        {
            get { return name != null; }
        }
    }

    // Scenes hold nothing here: loading one drops the old scene's objects and tells the listeners.
    public static class SceneManager
    {
        internal const string KeptSceneName = "DontDestroyOnLoad";
        private static string _active = "";

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene()
        {
            return new Scene(_active);
        }

        // As the engine's, the load happens at the start of the next frame; till then the old scene stays active.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.AtNextFrame(() => Load(sceneName, mode));
        }

        // The load happens at the start of the next frame.
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.AtNextFrame(() =>
            {
                Load(sceneName, mode);
                op.isDone = true;
            });
            return op;
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                Engine.DestroyRoots(false);
                _active = sceneName;
            }
            sceneLoaded?.Invoke(new Scene(sceneName), mode);
        }

        internal static void SetActive(string name)
        {
            _active = name;
        }

        internal static void Reset()
        {
            _active = "";
            sceneLoaded = null;
        }
    }
}
