/*
 * Runs the chat panel: connection upkeep, message rows and visibility. While the client is
 * initialised but idle or disconnected, Update retries the connection at most once per second;
 * OnEnable and a connection loss while shown also reconnect. Incoming channel messages reuse a
 * fixed ring of pre-made rows and scroll to the bottom unless the player touched the screen in the
 * last five seconds. Show and Hide set the scale and the _isShow flag and tell the main screen to
 * update its chat button, and menu-load events activate or hide the window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DG.Tweening;
using I2.Loc;
using DraviBex.ChatClient;
using DraviBex.ChatCommon;
using DraviBex.Utils;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    partial class UiSubmarineChatWindow : MonoBehaviour
    {
        [Dependency]
        private SubmarinesChatClient _chat;
        [Dependency]
        private DraviBex.UI.Gui _gui;
        [Dependency]
        private DraviBex.Localization.LocalizationData _localizationData;
        [Dependency]
        private PlanetCommanderConfig _settings;
        [SerializeField]
        private InputField _inputField;
        [SerializeField]
        private UIColorButton _sendButton;
        [SerializeField]
        private Image _connectionImage;
        [SerializeField]
        private ScrollRect _scroll;
        [SerializeField]
        private GameObject _content;
        [SerializeField]
        private Transform _contentMsg;
        [SerializeField]
        private ShaderValueInterpolator _interpolator;
        [SerializeField]
        private UiMsgChatView _msgPrefab;
        [SerializeField]
        private TMPro.TextMeshProUGUI _infoChat;
        /// <summary>
        /// Rows in reuse order, oldest first. GetMsgFromPool takes index 0 and appends it, so the
        /// list always keeps this order.
        /// </summary>
        private List<UiMsgChatView> _pool = new List<UiMsgChatView>();
        private UiMainScreenController _mainScreenController;
        /// <summary>
        /// Logical visibility set by Show and Hide. OnEnable uses it to choose the scale, and
        /// OnChangeConnection reconnects only while it is true.
        /// </summary>
        private bool _isShow;
        private bool _isFirstInit;
        private int _connectCount;
        /// <summary>
        /// Time of the last reconnect made by Update, in seconds of realtimeSinceStartup.
        /// </summary>
        private float _lastReconnectAttempt;

        /// <summary>
        /// True for about five seconds after the latest tap or click. While it is set, new messages
        /// do not auto-scroll.
        /// </summary>
        private bool isTouch = false;

        /// <summary>
        /// The running WaitTouch coroutine, or null. Update stops it before starting a new one, so
        /// only one timer runs.
        /// </summary>
        private Coroutine coroutine;

        public bool IsShow
        {
            get
            {
                return _isShow;
            }
        }

        public bool IsFirstInit
        {
            get
            {
                return _isFirstInit;
            }
        }


        void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
        }

        /// <summary>
        /// The main-menu event activates the window and the battle event hides it. The pool is
        /// built here only once.
        /// </summary>
        void Start()
        {
            MenuLoadedTracker.MainMenuLoaded += ShowChatWindow;
            MenuLoadedTracker.BattleLoaded += HideChatWindow;

            _chat.ChatClient.OnReceiveChannelMessage += OnRecieveMessage;
            _chat.ChatClient.OnConnected += OnChangeConnection;
            _chat.ChatClient.OnDisconnected += OnChangeConnection;
            _chat.ChatClient.OnBanGranted += OnBanGranted;
            _chat.ChatClient.OnBanWarning += OnBanWarning;

            _isFirstInit = false;

            // Show and Hide call into this controller, so they need it to have been found here.
            _mainScreenController = _gui.Get<UiMainScreenController>();

            CreatePool();
        }

        private void OnEnable()
        {
            if (_isShow)
                transform.localScale = new Vector3(1, 1, 1);
            else
                transform.localScale = new Vector3(0, 0, 0);

            // A hide that deactivates the window stops WaitTouch before it clears the touch.
            isTouch = false;

            // The client is reconnected on enable only after its first setup has finished and when
            // it is not already READY.
            if (_chat.FirstTimeInited)
            {
                if (_chat.ChatClient.State != ChatClientLidgren.STATE.READY )
                {
                    Connect();
                }
            }
        }

        void OnDestroy()
        {
            MenuLoadedTracker.MainMenuLoaded -= ShowChatWindow;
            MenuLoadedTracker.BattleLoaded -= HideChatWindow;

            _chat.ChatClient.OnReceiveChannelMessage -= OnRecieveMessage;
            _chat.ChatClient.OnConnected -= OnChangeConnection;
            _chat.ChatClient.OnDisconnected -= OnChangeConnection;
            _chat.ChatClient.OnBanGranted -= OnBanGranted;
            _chat.ChatClient.OnBanWarning -= OnBanWarning;
            _chat.ChatClient.Disconnect();

            ClearItems();
        }

        void Update()
        {
            if (_chat.ChatClient.Inited)
            {
                if (_chat.ChatClient.State == ChatClientLidgren.STATE.READY_TO_CONNECT ||
                    _chat.ChatClient.State == ChatClientLidgren.STATE.DISCONNECT)
                {
                    // For example, with the last attempt at 10.4 s, a frame at 11.3 s waits (0.9
                    // s) and a frame at 11.5 s connects.
                    if (Time.realtimeSinceStartup - _lastReconnectAttempt > 1f)
                    {
                        _lastReconnectAttempt = Time.realtimeSinceStartup;
                        Connect();
                    }
                }
            }

            // On mobile, HasInput stays true on every frame a finger rests on the screen, so the
            // five-second window restarts each frame until release. On desktop only a fresh
            // left-button press counts.
            if (HasInput)
            {
                if (coroutine != null)
                    StopCoroutine(coroutine);
                isTouch = true;
                // Unity cannot start a coroutine on an inactive object, so an inactive window only
                // sets the flag.
                if (gameObject.activeSelf)
                {
                    coroutine = StartCoroutine(WaitTouch());
                }
            }
        }

        /// <summary>
        /// Each run waits one five-second period, clears the flag and forgets its handle.
        /// </summary>
        IEnumerator WaitTouch()
        {
            while (isTouch)
            {
                yield return new WaitForSeconds(5f);
                isTouch = false;
            }
            coroutine = null;
        }

        private bool HasInput
        {
            get
            {
                if (Application.isMobilePlatform)
                {
                    return Input.touchCount > 0;
                }
                else
                {
                    return Input.GetMouseButtonDown(0);
                }
            }
        }

        public void Show()
        {
            // The main screen's chat button glow is set first, then the window is scaled to full
            // size and activated. It animates only if it is really active, then scrolls to the
            // newest row.
            _mainScreenController.SetChatButtonView(true);
            transform.localScale = new Vector3(1, 1, 1);
            _isShow = true;
            ShowChatWindow();
            if (_interpolator != null && gameObject.activeSelf)
                _interpolator.DoAnimations();
            MoveScrollDown();
        }

        public void Hide()
        {
            // _isShow drops at once, but the object is deactivated only when the 0.2 s shrink of
            // _content completes.
            _mainScreenController.SetChatButtonView(false);
            _isShow = false;
            PlayHideAnim();
        }

        public void SendMessage()
        {
            // Anything that looks like a rich-text tag is removed, for example "a<b>c</b>" becomes
            // "ac", before the check, so an input that is only tags is not sent.
            string message = Regex.Replace(_inputField.text, "<.*?>", string.Empty).Trim();
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            _chat.ChatClient.SendChatMessage(
                _chat.ChatClient.MainChannel,
                message,
                (bool s) =>
                {
                    Debug.Log("Res for send is " + s);
                });
            _inputField.text = "";
        }

        private void OnRecieveMessage(ChatMessage msg)
        {
            // The oldest pooled row is overwritten, so at most ChatMessageCount messages are
            // shown.
            GetMsgFromPool().SetMsg(msg);
            if (!isTouch)
            {
                // The scroll runs 0.1 s later, a frame after the end-of-frame reordering in
                // GetMsgFromPool, so the new row is already at the bottom.
                Invoke(nameof(MoveScrollDown), 0.1f);
            }
        }

        private void OnBanGranted(ClientInfo info, BanReason banReason, int time)
        {
            Debug.Log(info.Name + " ban for " + banReason + " in: " + time);
            // Ban notices are extra rows made from the _infoChat template and are not pooled, so
            // ClearItems leaves them as they are.
            var desc = Instantiate(_infoChat, _contentMsg);
            desc.gameObject.SetActiveFast(true);
            desc.transform.SetAsLastSibling();
            desc.text = string.Format(_localizationData.Get("BanInfoDescription"), info.Name, time, _localizationData.Get("ChatBan" + banReason));
        }

        private void OnBanWarning(string channel, BanReason banReason)
        {
            Debug.Log("Ban warning for " + banReason);
            var desc = Instantiate(_infoChat, _contentMsg);
            desc.gameObject.SetActiveFast(true);
            desc.transform.SetAsLastSibling();
            desc.text = string.Format(_localizationData.Get("BanWarning"), _localizationData.Get("ChatBan" + banReason));
        }

        private void OnChangeConnection()
        {
            // This handles both the connect and the disconnect event. Only READY enables a green
            // send button; any other state turns it red and disabled, and retries at once while
            // the window is shown.
            if (_chat.ChatClient.State == ChatClientLidgren.STATE.READY)
            {
                _sendButton.Enable();
                _sendButton.ColorButton = ButtonColor.Green;
                _connectionImage.color = Color.green;
            }
            else
            {
                if(_isShow)
                    Connect();
                _sendButton.Disable();
                _sendButton.ColorButton = ButtonColor.Red;
                _connectionImage.color = Color.red;
            }
            
        }

        private void Connect()
        {
            // The counter only numbers the attempts in the log.
            _connectCount++;
            Debug.Log("Connecting to chat server " + _connectCount);
            _chat.Connect();
        }

        private void MoveScrollDown()
        {
            // The layout is rebuilt first so the content height already includes new rows;
            // position 0 is then the bottom.
            LayoutRebuilder.ForceRebuildLayoutImmediate(_contentMsg as RectTransform);
            _scroll.verticalNormalizedPosition = 0;
        }

        public void HideChatWindow()
        {
            Hide();
        }

        private void ShowChatWindow()
        {
            SetChatWindowVisible(true);
        }

        private void SetChatWindowVisible(bool value)
        {
            gameObject.SetActive(value);
        }

        private void PlayHideAnim()
        {
            _content.transform.DOScale(0, 0.2f).OnComplete(() => { SetChatWindowVisible(false); });
        }

        private void ClearItems()
        {
            // Only pooled message rows are hidden; ban notice rows remain.
            _pool.ForEach(m => { m.gameObject.SetActiveFast(false); });
        }

        private void CreatePool()
        {
            // ChatMessageCount rows are created hidden. GetMsgFromPool reads _pool[0] without a
            // check, so the count must be at least one.
            for (int i = 0; i < _settings.ChatMessageCount; i++)
            {
                var msg = CreateMsg();
                _pool.Add(msg);
                msg.transform.SetAsLastSibling();
            }
        }

        private UiMsgChatView CreateMsg()
        {
            var msg = Instantiate(_msgPrefab, _contentMsg);
            msg.gameObject.SetActive(false);
            return msg;
        }

        /// <summary>
        /// Rotates the ring. For example, with rows [A, B, C], a new message reuses A, the list
        /// becomes [B, C, A], and A moves to the bottom of the layout.
        /// </summary>
        private UiMsgChatView GetMsgFromPool()
        {
            var msg = _pool[0];
            _pool.Remove(msg);
            _pool.Add(msg);
            msg.gameObject.SetActiveFast(true);
            if (gameObject.activeSelf)
            {
                // While the window is active, the move to the bottom waits for the end of the
                // frame on the row's own coroutine. An inactive window moves it at once, since no
                // coroutine can run there.
                CoroutineUtil.WaitForEndFrame(msg, () =>
                {
                    msg.transform.SetAsLastSibling();
                });
            }
            else
            {
                msg.transform.SetAsLastSibling();
            }

            return msg;
        }
    }
}
