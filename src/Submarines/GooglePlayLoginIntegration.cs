/*
 * Signs the player in through the Play Games platform and reconciles the server progress bound to
 * the social account id. Start injects dependencies and calls Login, which activates the platform
 * and runs DelayedLogin once shared logic can be resolved. On success it sends SetFacebookId with
 * the social id; if the server reports that id as owned by another player, that player's profile
 * is fetched. A missing profile force-binds the id to the current player; otherwise the player
 * chooses device or cloud progress in a dialog. The login opt-in flag persists in PlayerPrefs, so
 * automatic login stays off after Logout or a failed login until Login(true).
 */
using System.Collections;
using UnityEngine;

using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using I2.Loc;
using S;
using SharedLogicClient.Battle.Matchmaking;
using Submarines.Localization;
using UnityDI;
using MessagePack;
using System;
using System.Diagnostics;
using System.IO;
namespace Submarines
{
    public partial class GooglePlayLoginIntegration : MonoBehaviour
    {
        private const string GoogleLoginEnabledKey = "GoogleLoginEnabled";
        [Dependency]
        private PlayerIdentity _playerIdentity;
        [Dependency]
        private RequestQueue _requestQueue;
        [Dependency]
        private DraviBex.Localization.LocalizationData _localizationData;
        public event Action OnStateChanged = delegate { };
        /// <summary>
        /// The player that already owns the social id, as returned by the server; it becomes the
        /// request queue's player id if cloud progress is chosen.
        /// </summary>
        private Guid _facebookConnectedPlayerId;
        /// <summary>
        /// Experience taken from the cloud profile and compared with local experience in the
        /// conflict dialog.
        /// </summary>
        private int facebookProgressExp;
        /// <summary>
        /// Serialized cloud profile kept as received and written to disk unchanged by
        /// UseFacebookProgress.
        /// </summary>
        private byte[] _cloudProfile;
        /// <summary>
        /// Pending conflict-dialog coroutine; a running one is stopped before a new one starts, so
        /// repeated profile responses do not stack dialogs.
        /// </summary>
        private Coroutine coroutine;

        private static bool GoogleLoginEnabled
        {
            // The default of 1 means login is attempted on first launch; only Logout or a failed
            // authentication stores 0.
            get => PlayerPrefs.GetInt(GoogleLoginEnabledKey, 1) == 1;
            set
            {
                PlayerPrefs.SetInt(GoogleLoginEnabledKey, value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            Login(false);
        }

        public bool LoggedIn { get { return PlayGamesPlatform.Instance.IsAuthenticated(); } }

        public bool ResetNameFromSocial()
        {
            if (!LoggedIn)
            {
                UnityEngine.Debug.LogError("Not logged in");
                return false;
            }
      
            
          
            SharedLogicCommand.PlayerIdentity.ResetUserSocialName(Social.localUser.userName);
            return true;
        }

        public bool CanResetName()
        {
            if (!LoggedIn)
            {
                UnityEngine.Debug.LogError("Not logged in");
                return false;
            }

            // Offers a reset only when the social display name differs from the current player
            // name.
            return Social.localUser.userName != _playerIdentity.PlayerName;
        }


        public void Logout()
        {
            GoogleLoginEnabled = false;
            GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
            OnStateChanged.Invoke();
        }

        public void Login(bool forced)
        {
            if (Application.isEditor) return;

            // A forced login stores the flag again, so later launches log in automatically.
            if (forced) GoogleLoginEnabled = true;
            if (!GoogleLoginEnabled) return;

            gameObject.name = "GooglePlayServices";
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            StartCoroutine(DelayedLogin());
        }

        IEnumerator DelayedLogin()
        {
            while (ContainerHolder.Container.Resolve<DraviBex.SharedLogicBase.ISharedLogic>() == null) yield return null;


            Social.localUser.Authenticate((bool success, string result) =>
            {
                if (success)
                {
                    SetFacebookId();
                    OnStateChanged.Invoke();
                    SharedLogicCommand.PlayerIdentity.SetSocialNetworkNameSL(Social.localUser.userName);
                    UnityEngine.Debug.Log("google play games: login complete!");
                }
                else
                {
                    // Failure turns automatic login off and shows the platform's result string
                    // inside a localized message; the caption is chosen by platform.
                    GoogleLoginEnabled = false;
                    string caption = Application.platform == RuntimePlatform.Android ? ScriptLocalization.Get("googleplay_login_result") : ScriptLocalization.Get("gamecenter_login_result");
                    MessageBoxScreen.Show(new MessageBoxDef()
                    {
                        Caption = caption,
                        Description = string.Format(ScriptLocalization.Get("googleplay_login_result_desc"), result),
                        ButtonALabel = ScriptLocalization.Get("OK"), ButtonAAction = () => { }
                    });
                }
            
            });
        }
       


        private void SetFacebookId()
        {

            // Resolved again from the container; the later response handlers and the forced rebind
            // use this same field.
            _requestQueue = ContainerHolder.Container.Resolve<RequestQueue>();
            _requestQueue.SendRequest("SetFacebookId", new Request
            {
                SetFacebookIdRequest = new SetFacebookIdRequest
                {
                    FacebookId = FacebookId
                }                

            }, OnSetFacebookResponse);
        }

        private void OnSetFacebookResponse(Response response, DataCollection collection)
        {
            var setFacebookResponse = MessagePackSerializer.Deserialize<SetFacebookIdResponse>(collection.Data);
            // Success means the social id is now bound to this player. Otherwise the server
            // returns the player that already owns it, and that player's profile is requested.
            if (setFacebookResponse.Success)
            {                
                UnityEngine.Debug.Log("Facebook set id done");
            }
            else
            {
                _facebookConnectedPlayerId = new Guid(setFacebookResponse.NewPlayerId);
                _requestQueue.SendRequest("GetProfileByFacebookId", new Request
                {
                    GetProfileByFacebookIdRequest = new GetProfileByFacebookIdRequest()
                    {
                        FacebookId = FacebookId
                    }

                }, OnProfileByFacebookIdReceived);
            }
        }
        private void OnProfileByFacebookIdReceived(Response response, DataCollection dataCollection)
        {
            var result = MessagePackSerializer.Deserialize<GetProfileByFacebookIdResponse>(dataCollection.Data);
            // UserNotFound binds the id to the local progress without asking; Success starts the
            // conflict dialog; any other code is only logged.
            if (result.ResultCode == GetProfileByFacebookIdCode.UserNotFound)
            {
                UnityEngine.Debug.LogWarning($"User progress not found. Binding local progress to {FacebookId}");
                ReplaceFacebookIdWithCurrentUserFacebookId();
            }
            else if (result.ResultCode == GetProfileByFacebookIdCode.Success)
            {
                var userProfile = MessagePackSerializer.Deserialize<UserProfile>(result.Profile);
                _cloudProfile = result.Profile;
                // Only the experience module is decoded from the cloud profile; the dictionary
                // indexer throws if the profile has no ExperienceModule entry.
                var module = MessagePackSerializer.Deserialize<ExperienceModuleState>(userProfile.ModulesDict[nameof(ExperienceModule)]);
                facebookProgressExp = module.Experience;

                if (coroutine != null)
                {
                    StopCoroutine(coroutine);
                }
                coroutine = StartCoroutine(ShowDataConflictMessagebox());
            }
            else
            {
                UnityEngine.Debug.LogError($"Get profile by facebook result: {result.ResultCode} id={FacebookId}");
            }
        }

        private IEnumerator ShowDataConflictMessagebox()
        {
            while (ContainerHolder.Container.Resolve<ExperienceModule>() == null) yield return null;
            var experienceModule = ContainerHolder.Container.Resolve<ExperienceModule>();

            string databaseMessage = Application.platform == RuntimePlatform.Android ? string.Format(_localizationData.Get("googleplay_migrate_progress"), facebookProgressExp, experienceModule.Exp)
            : string.Format(_localizationData.Get("gamecenter_migrate_progress"), facebookProgressExp, experienceModule.Exp);
            
            // The dialog is skipped only when both values are zero; for example, cloud 0 and local
            // 0 rebinds silently, while cloud 0 and local 150 still asks.
            if (facebookProgressExp == 0 && facebookProgressExp == experienceModule.Exp)
            {
                ReplaceFacebookIdWithCurrentUserFacebookId();
                yield break;
            }

            // Button A keeps device progress by force-binding the social id to this player; button
            // B adopts the cloud player and profile.
            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = string.Empty,
                Description = databaseMessage,
                ButtonALabel = ScriptLocalization.Get("SaveConflictChoseDevice"),
                ButtonAAction = ReplaceFacebookIdWithCurrentUserFacebookId,
                ButtonBLabel = ScriptLocalization.Get("SaveConflictChoseCloud"),
                ButtonBAction = UseFacebookProgress,
                AutoHide = true
            });

            coroutine = null;
        }

        private void ReplaceFacebookIdWithCurrentUserFacebookId()
        {
            // Forced asks the server to move the social id to the current player even though
            // another player owns it; the response is ignored.
            _requestQueue.SendRequest("SetFacebookId", new Request
            {
                SetFacebookIdRequest = new SetFacebookIdRequest
                {
                    FacebookId = FacebookId,
                    Forced = true
                }

            }, (response, collection) => { 
            } );
        }
        
        private void UseFacebookProgress()
        {
            // Switches subsequent requests to the cloud player and writes the cloud profile bytes
            // to the cloud profile file in persistent data. The OK button then kills the current
            // process.
            _requestQueue.PlayerId = _facebookConnectedPlayerId;
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, TaskInitUserProfile.CloudProfileFileName), _cloudProfile);
            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = ScriptLocalization.Get("progress_transfered_caption"),
                Description = ScriptLocalization.Get("SaveConflictRestartDescription"),
                ButtonALabel = ScriptLocalization.Get("OK"),
                ButtonAAction = () => { Process.GetCurrentProcess().Kill();
                    Application.Quit();
                }
            });
        }

        /// <summary>
        /// In the editor a fixed string is used instead of the social user id, because Login
        /// returns early there.
        /// </summary>
        private string FacebookId { get => Application.isEditor ? "MyDebugId" : Social.localUser.id;}
    }
}
