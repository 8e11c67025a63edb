/*
 * Runs the client side of a capture-point match over Photon: the server drives the match through
 * messages, and this component reacts to them. Start hides the HUD behind a waiting-for-players
 * box. Either CallRegisterPlayerLoaded (offline, as a tutorial) or a server BeginMatch message
 * then removes the box, sets up the local player and starts the round clock. Timer messages keep
 * the static team scores and the HUD current. A finish message fixes the result and sends a
 * ShowResults RPC to all clients, which starts one coroutine that slows time, shows the victory or
 * defeat screen, then grants rewards and reports statistics once.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text;
using DarkTonic.MasterAudio;
using Devdog.General.ThirdParty.UniLinq;
using I2.Loc;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using DraviBex.Utils;
using PlanetCommanderPlugin.DataTypes;
using UnityDI;
using UnityEngine;

namespace Submarines
{
    public class CtpGameMode : GameModeBase, IGameMode
    {
        /// <summary>
        /// Dependency fields are filled by ContainerHolder.Container.BuildUp in Start, so they are
        /// null before it runs.
        /// </summary>
        [Dependency]
        private Gui _gui;
        [Dependency]
        private QuestModule _questModule;
        [Dependency]
        private TutorialModule _tutorialModule;
        [Dependency]
        private SubmarinesPlayerProfileClient _profileClient;
        [Dependency]
        private System.Collections.Generic.List<PlayerAvatarDef> _avatars;
        [Dependency]
        private System.Collections.Generic.Dictionary<string, SubmarineDef> _submarinesDict;
        [Dependency]
        protected DraviBex.ServerClientUtils.RequestQueue _requestQueue;

        private Canvas _ingameCanvas;
        private PhotonView _photonView;
        private bool _matchFinished;
        private MatchResult _matchResult;
        /// <summary>
        /// Static, so the latest scores stay readable through the class; GetTeamScore reads them,
        /// and timer and finish messages overwrite them.
        /// </summary>
        public static int Team0Score;
        public static int Team1Score;
        private string _battleEndType;
        private DateTime _matchStartTimestamp;

        /// <summary>
        /// Player count from the latest load status message; stays 0 until one arrives.
        /// </summary>
        public int TotalPlayers;

        /// <summary>
        /// Set by the server's StartMatch message; once true, CallRegisterPlayerLoaded no longer
        /// reports to the server.
        /// </summary>
        public bool MatchIsStarted {get; private set;}
        /// <summary>
        /// Whole seconds since BeginMatch stamped _matchStartTimestamp, on the shared clock and
        /// rounded to nearest, e.g. 90.6 s gives 91.
        /// </summary>
        public override int RoundTime { get { return Mathf.RoundToInt((float) (_sharedTime.Now - _matchStartTimestamp).TotalSeconds); } }

        void Awake()
        {
        }

        protected override void Start()
        {
            base.Start();
            // Fills the Dependency fields that OnServerMessage and BeginMatch use, so it runs
            // before the subscription below.
            ContainerHolder.Container.BuildUp(this);

            _photonServerMessageHandler.OnServerMessage += OnServerMessage;
            _photonView = GetComponent<PhotonView>();
            _ingameCanvas = TagRegistry.GetObjectByTag<Canvas>("HudCanvas");
            // The HUD stays hidden until BeginMatch enables it.
            _ingameCanvas.enabled = false;
            // IsInitialized reports false while this box is held; BeginMatch closes it and clears
            // the reference.
            _waitingForPlayerMessage = MessageBoxScreen.Show(new MessageBoxDef()
            {
                Caption = ScriptLocalization.Get("WaitingForPlayersCaption"), 
                Description = ScriptLocalization.Get("WaitingForPlayersDescription"), 
                AutoHide = false
            });

            FindObjectOfType<CapturePointsController>().SetActive(true);
        }

        /// <summary>
        /// Only the first non-null part of a message is handled, in the order below, so a message
        /// carrying several parts acts on just one.
        /// </summary>
        private void OnServerMessage(PhotonServerMessage message)
        {
            if (message.LoadLevelStatus != null)
            {
                TotalPlayers = message.LoadLevelStatus.TotalPlayers;
                Debug.Log("Loaded players: " + message.LoadLevelStatus.LoadedPlayers + " / " + message.LoadLevelStatus.TotalPlayers);
            }
            else if (message.BeginMatch != null)
            {
                BeginMatch();
            }
            else if (message.ReportNeedBotMmTier != null)
            {
                var needBotMmTier = message.ReportNeedBotMmTier;
                // Asks for eight random bots with the minimum and maximum tier both set to the
                // tier the server reported, and sends them back in a RequestBots message.
                var randomBots = MultiplayerUtilities.GetRandomBots(8, needBotMmTier.MmTier, needBotMmTier.MmTier);
                PhotonServerUtils.SendMessageToServer(new PhotonClientMessage()
                {
                    RequestBots = new RequestBots()
                    {
                        BotDatas = randomBots
                    }
                });
            }
            else if (message.StartMatch != null)
            {
                MatchIsStarted = true;
            }
            else if (message.FinishMatch != null)
            {
                var matchMessage = message.FinishMatch;
                Team0Score = matchMessage.Team0Score;
                Team1Score = matchMessage.Team1Score;
                _battleEndType = matchMessage.BattleEndType;

                // PlayerTeamId is nullable; a null value is not equal to 0, so it takes the team 1
                // side here. Example: team 1 with scores 3 to 5 gives playerScore 5 and
                // opponentScore 3, a WIN.
                var playerScore = PlayerTeamId == 0 ? matchMessage.Team0Score : matchMessage.Team1Score;
                var opponentScore = PlayerTeamId == 0 ? matchMessage.Team1Score : matchMessage.Team0Score;
                if (playerScore > opponentScore)
                    _matchResult = MatchResult.WIN;
                else if (playerScore < opponentScore)
                    _matchResult = MatchResult.LOSE;
                else
                    _matchResult = MatchResult.DRAW;

                // Sent to all clients; ShowResults ignores repeat calls, so extra deliveries start
                // no second coroutine.
                _photonView.RPC("ShowResults", PhotonTargets.All);
            }
            else if (message.UpdateMatchTimer != null)
            {
                var timerMessage = message.UpdateMatchTimer;
                MatchTimeLeft = timerMessage.Time;
                _scoreUIBehaviour.SetRoundTime(timerMessage.Time, timerMessage.SuddenDeath);
                Team0Score = timerMessage.Team0Score;
                Team1Score = timerMessage.Team1Score;
                // The local team always goes in HUD slot 0: for team 1 with scores 3 and 5, slot 0
                // shows 5 and slot 1 shows 3.
                if (PlayerTeamId == 0)
                {
                    _scoreUIBehaviour.SetTeamScore(0, timerMessage.Team0Score);
                    _scoreUIBehaviour.SetTeamScore(1, timerMessage.Team1Score);
                }
                else
                {
                    _scoreUIBehaviour.SetTeamScore(0, timerMessage.Team1Score);
                    _scoreUIBehaviour.SetTeamScore(1, timerMessage.Team0Score);
                }
            }
        }

        /// <summary>
        /// A tutorial match passes 999 in place of spid to the local player's initialization.
        /// </summary>
        private void BeginMatch(bool tutorial = false)
        {
            Debug.Log("Begin match!");
            _gui.Close(_waitingForPlayerMessage.gameObject);
            _waitingForPlayerMessage = null;
            _ingameCanvas.enabled = true;

            // Only the local player is initialized. Offline, the team comes from its controller
            // and spid stays -1; online, both come from the Photon custom properties, cast
            // directly to int.
            foreach (var photonPlayer in PhotonNetwork.playerList)
            {
                if (photonPlayer.IsLocal)
                {
                    int spid = -1;
                    var pc = PlayerController.PlayerList.FirstOrDefault(x => x.photonView.ownerId == photonPlayer.ID);
                    int team = pc.GetTeam();
                    if (PhotonNetwork.offlineMode == false)
                    {
                        team = (int)photonPlayer.CustomProperties["team"];
                        spid = (int)photonPlayer.CustomProperties["spid"];
                    }

                    pc.FinishInitialization(team, tutorial ? 999 : spid);
                }
            }

            // Start point that RoundTime measures from.
            _matchStartTimestamp = _sharedTime.Now;

            // Battle statistics are reported only once the submarine_battle tutorial is completed,
            // so the tutorial match is not counted.
            if(_tutorialModule.IsTutorialCompleted(TutorialType.submarine_battle.ToString()))
            {
                GameStatistics.OnBattleStarted();
            }
        }

        /// <summary>
        /// Called when the local level has loaded. Once the match has started it does nothing;
        /// offline it begins the tutorial match at once; online it sends LevelLoaded with the match
        /// time and points per kill, and the match begins only when a BeginMatch message arrives.
        /// </summary>
        public void CallRegisterPlayerLoaded()
        {
            Debug.Log("CallRegisterPlayerLoaded()");
            if (MatchIsStarted)
                return; //no need to inform server
            if (PhotonNetwork.offlineMode)
            {
                BeginMatch(true); //tutorial match
            }
            else
            {
                PhotonServerUtils.SendMessageToServer(new PhotonClientMessage()
                {
                    LevelLoaded = new LevelLoaded()
                    {
                        MatchTime = MultiplayerBehaviour.Instance.MatchTime,
                        PointsPerKill = MultiplayerBehaviour.Instance.PointsPerKill
                    }
                });
            }
        }

        /// <summary>
        /// Guards against the RPC arriving more than once, so each instance runs only one results
        /// coroutine.
        /// </summary>
        private bool _showResultsCalled = false;
        [PunRPC]
        public void ShowResults()
        {
            if (!_showResultsCalled)
            {
                StartCoroutine(ShowDelayedResults());
                _showResultsCalled = true;
            }
        }

        /// <summary>
        /// Reads the result fixed by the FinishMatch handler at its start, so later messages do not
        /// change which screen is shown.
        /// </summary>
        private IEnumerator ShowDelayedResults()
        {
            bool isWin = MatchResult == MatchResult.WIN;
            var panel = _ingameCanvas.GetComponent<CanvasGroup>();
            Animator animator;

            // Slows time from 1 to 0.25 in about half a second of real time (0.75 / 1.5) while
            // fading the HUD at 5 per second; unscaled delta keeps both rates independent of the
            // slowdown.
            while (Time.timeScale > 0.25f)
            {
                Time.timeScale = Mathf.Clamp(Time.timeScale - Time.unscaledDeltaTime * 1.5f, 0, 1);
                panel.alpha -= Time.unscaledDeltaTime * 5f;
                yield return null;
            }

            animator = null;
            MasterAudio.PlaySound(isWin ? "battle_win" : "battle_lose");

            if (isWin)
            {
                var victoryScreen = _gui.Show<VictoryScreen>(GuiScreenType.Overlay, false);
                animator = victoryScreen.GetComponent<Animator>();

                if (PlayerController.GlobalPlayer != null)
                {
                     // One survive achievement per remaining life of the global player, e.g. 2
                     // lives give 2.
                     for (int i = 0; i < PlayerController.GlobalPlayer.LivesCount; i++)
                        MiniAchievementsController.GiveAchievement(MiniAchivements.survive);
                }
            }
            else
            {
                var defeatScreen = _gui.Show<DefeatScreen>(GuiScreenType.Overlay, false);
                animator = defeatScreen.GetComponent<Animator>();
            }

            // Polls layer 0 every frame until the shown screen's current animation state is 99
            // percent through.
            AnimatorStateInfo currentInfo = animator.GetCurrentAnimatorStateInfo(0);
            while (currentInfo.normalizedTime < 0.99f)
            {
                currentInfo = animator.GetCurrentAnimatorStateInfo(0);
                yield return null;
            }

            var uiPanelsBehaviour = UIPanelsBehaviour.Instance;
            _gui.Hide<VictoryScreen>(false);
            _gui.Hide<DefeatScreen>(false);

            if (uiPanelsBehaviour != null)
                uiPanelsBehaviour.OpenPanel("Loading");
            panel.alpha = 1;

            // Second guard, so rewards, results and statistics run only once per instance.
            if (!_matchFinished)
            {
                _matchFinished = true;

                if (RewardTracker.instance != null)
                {
                    // Ascending by damage, so the last entry is the top damage dealer; the log
                    // lists every player.
                    var players = PlayerController.PlayerList.OrderBy(x => x.GetTotalDamageDealt()).ToArray();
                    var sb = new StringBuilder();
                    foreach (var player in players)
                    {
                        sb.AppendLine("Damage dealt: " + player.GetTotalDamageDealt() + " by " + player.name);
                    }

                    Debug.Log(sb);

                    var mvp = players.LastOrDefault();
                    // The MVP reward goes only when the top player is the local one and not a bot.
                    if (mvp.IsMine() && !mvp.IsBot())
                        RewardTracker.instance.AddBattleReward(RewardTracker.RewardSource.MVP);

                    RewardTracker.instance.AddBattleReward(RewardTracker.RewardSource.MatchComplete);
                    if (isWin)
                        RewardTracker.instance.AddBattleReward(RewardTracker.RewardSource.TDMWin);
                    // ExitMatch is reached only when a RewardTracker instance exists.
                    ExitMatch(true, isWin);
                }

                // The results panel needs both team ids; OppositeTeamId is null exactly when
                // PlayerTeamId is.
                if (PlayerTeamId != null && OppositeTeamId != null)
                {
                    _scoreUIBehaviour.ShowMatchResults(MatchResult);
                }
                else
                {
                    Debug.LogError("Can't show match results - not team ids");
                }

                if (_tutorialModule.IsTutorialCompleted(TutorialType.submarine_battle.ToString()))
                {
                    GameStatistics.OnBattleFinished(isWin ? "Victory" : "Defeat", _battleEndType);
                }
            }
        }

        private MatchResult MatchResult
        {
            get { return _matchResult; }
        }

        /// <summary>
        /// Team 0 maps to 1, any other team maps to 0, and null stays null.
        /// </summary>
        private static int? OppositeTeamId
        {
            get
            {
                int? playerTeamId = PlayerTeamId;
                if (!playerTeamId.HasValue)
                    return null;
                return playerTeamId != 0 ? 0 : 1;
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Unsubscribes so the destroyed instance gets no more messages, and closes the waiting
            // box if the match never began.
            _photonServerMessageHandler.OnServerMessage -= OnServerMessage;

            if (_waitingForPlayerMessage != null)
            {
                _gui.Close(_waitingForPlayerMessage.gameObject);
                _waitingForPlayerMessage = null;
            }
        }

        public override bool ScoreIsVisible()
        {
            return true;
        }
    
        public override int GetTeamScore(int teamIndex)
        {
            return teamIndex == 0 ? Team0Score : Team1Score;
        }

        /// <summary>
        /// True once BeginMatch or OnDestroy has cleared the waiting box.
        /// </summary>
        public override bool IsInitialized
        {
            get { return _waitingForPlayerMessage == null; }
        }

        /// <summary>
        /// Teams come from the Photon custom properties in BeginMatch, so this always throws.
        /// </summary>
        public override int GetTeam(int photonViewId, int playerId)
        {
            throw new NotImplementedException("that code shouldn't be executed: team have to be assgined on server");
        }
    }
}
