using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine.SceneManagement;

namespace Submarines
{
    public static class Utilities
    {
        public static bool IsMainMenu()
        {
            return SceneManager.GetActiveScene().name.Contains("hangar");
        }

        /// <summary>
        /// Every scene but the hangar and the start scene holds a battle.
        /// </summary>
        public static bool IsBattleScene()
        {
            var name = SceneManager.GetActiveScene().name;
            return !name.Contains("hangar") && !name.Contains("initScene");
        }

        public static int GetPlayerLevel()
        {
            return ContainerHolder.Container.Resolve<ExperienceModule>().Level;
        }
    }
}
