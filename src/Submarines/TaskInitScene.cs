/*
 * Startup task that wires scene-level services into the DI container, loads control and sound
 * settings, and completes synchronously within Run.
 */
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogic.Modules;
using DraviBex.TaskQueueLib;
using DraviBex.UI;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public class TaskInitScene : Task
    {
        [Dependency]
        private Gui _gui;
        [Dependency]
        private InternetReachabilityVerifier _internetReachabilityVerifier;
        [Dependency]
        private DraviBex.Leagues.LeaguesClient _leaguesClient;
        [Dependency]
        private DraviBex.Log.Sources.log4net.ConfigureLogBehaviour _log;
        [Dependency]
        private DraviBex.PremiumShop.Purchaser _purchaser;
        [Dependency]
        private TutorialStarter _tutorialStarter;
        [Dependency]
        private SharedTime _sharedTime;
        [Dependency]
        private SubmarinePremiumGame _submarinePremiumGame;
        // Created here so that it waits for the hangar loads that follow matches.
        [Dependency]
        private BattleResults _battleResults;

        public override void Run()
        {
            // Registered before BuildUp, so any object that asks the container for
            // SettingsModuleBase is given the SubmarineSettingsModule it resolves.
            ContainerHolder.Container.RegisterCustom<SettingsModuleBase>(() => ContainerHolder.Container.Resolve<SubmarineSettingsModule>());
            ContainerHolder.Container.BuildUp(this);
            if (Application.isEditor || Debug.isDebugBuild)
            {
                // Resolved only in the editor and debug builds; the returned instance is not kept
                // here.
                ContainerHolder.Container.Resolve<FPSCounter>();
            }

            ControlsUtilities.LoadSettings();
            SoundUtilities.LoadSettings();

            OnComplete(this);
        }
    }
}
