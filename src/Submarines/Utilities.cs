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

        /// <summary>
        /// The weapon's damage multiplier.
        /// </summary>
        public static float CalculateShipFirepowerForItem(string weaponId)
        {
            return ContainerHolder.Container.Resolve<DraviBex.SharedLogic.Definitions>().WeaponDefDict[weaponId].DamageMultiplier;
        }

        /// <summary>
        /// The mode of the battle being played; PVP outside one.
        /// </summary>
        public static S.RoundType GetRoundType()
        {
            var multiplayer = MultiplayerBehaviour.Instance;
            return multiplayer != null ? multiplayer.GameMode : S.RoundType.PVP;
        }

        /// <summary>
        /// The battle's camera; null where there is none.
        /// </summary>
        public static UnityEngine.Camera GetCamera()
        {
            var control = CameraControl.Instance;
            return control != null ? control.Camera : null;
        }

        public static CameraControl GetCameraControl()
        {
            return CameraControl.Instance;
        }

        public static int GetPlayerLevel()
        {
            return ContainerHolder.Container.Resolve<ExperienceModule>().Level;
        }
    }
}
