/*
 * Drives the overlay shown while the local player is dead, waiting to respawn or spectating. Each
 * time it is enabled, a coroutine waits for the room, the player and the local ship, then sets the
 * panels from the lives count. Update draws the countdown that RespawnTimerUpdate advances once a
 * second. Button handlers buy respawns, switch the spectated ship or spawn point, and leave the
 * match. Disabling stops every coroutine, including a running countdown.
 */
using System.Collections;
using DraviBex.SharedLogicClient;
using Submarines;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UIObserver : MonoBehaviour
    {
        [UnityDI.Dependency]
        private DraviBex.SharedLogic.Modules.SubmarinesModule _submarinesModule;
        private MultiplayerBehaviour _multiplayerBehaviour;
        [SerializeField]
        private CanvasGroup _killInfoGroup;
        [SerializeField]
        private CanvasGroup _endGroup;
        [SerializeField]
        private CanvasGroup _observerGroup;
        [SerializeField]
        private CanvasGroup _observerOnButton;
        [SerializeField]
        private CanvasGroup _respawnTimerGroup;
        [SerializeField]
        private CanvasGroup _bgBlack;
        [SerializeField]
        private CanvasGroup _respawnButtonGroup;
        [SerializeField]
        private CanvasGroup _respawnButtonGroupDesaturated;
        [SerializeField]
        private CanvasGroup _livesCountGroup;
        [SerializeField]
        private UIDeathInfoDisplay _deathInfoDisplay;
        [SerializeField]
        private UIShipLifeIcon[] _shipLifeIcons;
        [SerializeField]
        private TextMeshProUGUI _livesCount;
        [SerializeField]
        private TextMeshProUGUI _respawnTimerText;
        [SerializeField]
        private Image _respawnTimerImage;
        [SerializeField]
        private UIPriceItem _respawnPriceItem;
        [SerializeField]
        private UIPriceItem _respawnPriceItemDesaturated;
        private bool _isFirst;
        /// <summary>
        /// Lives at the first completed refresh; it is kept for the component's lifetime because
        /// _isFirst is never cleared, and lost lives are counted against it.
        /// </summary>
        private int livesAll;
        /// <summary>
        /// Whole seconds elapsed in the current countdown, measured against its total in
        /// _ticksTimerMax.
        /// </summary>
        private float _ticksTimer;
        private float _ticksTimerMax;
        /// <summary>
        /// Eased fraction of the countdown that has passed; _tickTimerSmoothRef holds the velocity
        /// state for SmoothDamp.
        /// </summary>
        private float _tickTimerSmooth;
        private float _tickTimerSmoothRef;

        /// <summary>
        /// Raised by OnCallEnd before the player exits the match.
        /// </summary>
        public UnityEvent OnEndCalled = new UnityEvent();

        private void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            _multiplayerBehaviour = MultiplayerBehaviour.Instance;
            SetCanvas(_killInfoGroup, false);
        }

        private void OnEnable()
        {
            StartCoroutine(UpdateAll());
        }

        public UIDeathInfoDisplay GetDeathInfoDisplay()
        {
            return _deathInfoDisplay;
        }

        /// <summary>
        /// Panels are hidden through alpha and raycast blocking rather than deactivation, so their
        /// objects stay active; a null group is ignored.
        /// </summary>
        private void SetCanvas(CanvasGroup canvasGroup, bool activ)
        {
            if (canvasGroup == null)
            {
                return;
            }

            canvasGroup.alpha = activ ? 1 : 0;
            canvasGroup.blocksRaycasts = activ;
        }

        private IEnumerator UpdateAll()
        {
            // Everything starts hidden so nothing stale shows while the waits below run.
            SetCanvas(_endGroup, false);
            SetCanvas(_observerGroup, false);
            SetCanvas(_respawnTimerGroup, false);
            SetCanvas(_bgBlack, false);
            SetCanvas(_respawnButtonGroupDesaturated, false);

            // Waiting for all required modules
            while(!MultiplayerUtilities.RoomIsReady() || !MultiplayerUtilities.PlayerIsReady())
            {
                yield return new WaitForEndOfFrame();
            }


            // Waiting for local player being spawned
            while(PlayerController.GlobalPlayer == null)
            {
                yield return new WaitForEndOfFrame();
            }

            if(!_isFirst)
            {
                livesAll = PlayerController.GlobalPlayer.LivesCount;
                _isFirst = true;
            }

            // Icons beyond the starting lives are switched off, and the first lost ones play the
            // damage animation. With 3 starting lives and 1 left, icons 0 and 1 animate and icon 2
            // stays plain.
            for(var i = 0; i < _shipLifeIcons.Length; i++)
            {
                var active = i < livesAll;
                _shipLifeIcons[i].Enable(active);
                if(active && i < livesAll - PlayerController.GlobalPlayer.LivesCount)
                {
                    _shipLifeIcons[i].ShowDamagedAnimation();
                }
            }

            // With 3 starting lives and 3 left, only the respawn timer shows. At 1 left, the kill
            // info, black background, lives count and one respawn button show as well. At 0, the
            // end group, kill info and background show, and the rest are hidden.
            var isDeath = PlayerController.GlobalPlayer.LivesCount <= 0;
            var livesChanged = livesAll > PlayerController.GlobalPlayer.LivesCount;
            var showRespawnTime = !isDeath && livesChanged;

            // Affordability picks which of the two respawn buttons appears; both get the same
            // price.
            var canAfford = _submarinesModule.GetCanAffordPaidRespawn();

            SetCanvas(_respawnButtonGroup, showRespawnTime && canAfford);
            SetCanvas(_respawnButtonGroupDesaturated, showRespawnTime && !canAfford);
            SetCanvas(_killInfoGroup, livesChanged);
            SetCanvas(_livesCountGroup, showRespawnTime);
            SetCanvas(_respawnTimerGroup, !isDeath);
            SetCanvas(_endGroup, isDeath);
            SetCanvas(_bgBlack, livesChanged);

            // In tournament rounds, a dead player's observer button is faded out.
            if(isDeath && Utilities.GetRoundType() == S.RoundType.Tournament)
            {
                _observerOnButton.alpha = 0;
            }

            _livesCount.enabled = livesChanged;
            _livesCount.text = string.Format("{0}/{1}", PlayerController.GlobalPlayer.LivesCount.ToString(), livesAll);

            _respawnPriceItem.SetDef(_submarinesModule.GetPaidRespawnPriceDef());
            _respawnPriceItemDesaturated.SetDef(_submarinesModule.GetPaidRespawnPriceDef());
        }

        private void Update()
        {
            if(PlayerController.GlobalPlayer == null)
            {
                return;
            }

            // The text is the raw number of seconds left, for example "6" after 4 ticks of 10, and
            // it is empty once none remain.
            float respawnTimeLeft = _ticksTimerMax - _ticksTimer;
            _respawnTimerText.text = respawnTimeLeft > 0f ? respawnTimeLeft.ToString() : string.Empty;

            if(_ticksTimerMax > 0f)
            {
                // The eased value moves toward elapsed/total with a 0.5-second smoothing time, at
                // most 1 unit per second. After 4 ticks of 10 the target is 0.4, so the fill heads
                // for 0.6. Before any countdown the total is 0 and the fill is left alone.
                _tickTimerSmooth = Mathf.SmoothDamp(_tickTimerSmooth, 1f / _ticksTimerMax * _ticksTimer, ref _tickTimerSmoothRef, 0.5f, 1f);
                _respawnTimerImage.fillAmount = 1f - _tickTimerSmooth;
            }
        }

        /// <summary>
        /// Counts in whole-second steps, so a fractional time ends on the first tick at or past it;
        /// at the end the ship comes back while the player has lives left.
        /// </summary>
        private IEnumerator RespawnTimerUpdate(float time)
        {
            // All timer state is reset so that a restarted countdown begins full.
            _ticksTimer = 0f;
            _tickTimerSmooth = 0f;
            _ticksTimerMax = time;
            while(_ticksTimer < time)
            {
                yield return new WaitForSeconds(1f);
                _ticksTimer += 1f;
            }
            if(PlayerController.GlobalPlayer != null && PlayerController.GlobalPlayer.LivesCount > 0)
                PlayerController.GlobalPlayer.ForceRespawn();
        }

        public void SetPlayerRespawnTimer(float time = 10f)
        {
            // Stopping by name works only because the coroutine is started by name; calling this
            // again restarts the countdown instead of running two.
            StopCoroutine("RespawnTimerUpdate");
            StartCoroutine("RespawnTimerUpdate", time);
        }

        public void OnPaidRespawnClick()
        {
            // The respawn happens only if the purchase succeeds.
            if(SharedLogicCommand.SubmarinesModule.BuyPaidRespawn())
                if(PlayerController.GlobalPlayer != null)
                    PlayerController.GlobalPlayer.ForceRespawn();
        }


        public void OnObserver()
        {
            SetCanvas(_endGroup, false);
            SetCanvas(_livesCountGroup, false);
            SetCanvas(_killInfoGroup, false);
            SetCanvas(_respawnTimerGroup, false);
            SetCanvas(_respawnButtonGroup, false);
            SetCanvas(_bgBlack, false);
            SetCanvas(_respawnButtonGroupDesaturated, false);
            SetCanvas(_observerGroup, true);
        }

        public void NextSpawnPoint()
        {
            PW_SpawnSystem.Instance.NextSpawnPoint();
        }

        public void PrevSpawnPoint()
        {
            PW_SpawnSystem.Instance.PrevSpawnPoint();
        }

        public void Show()
        {
            SetPlayerRespawnTimer();
        }

        public void ToSpawnSelection()
        {
            // Observation stops before the spawn system is reset and given -1 as the selected
            // point.
            PW_GameSceneInitial.Instance.StopObserve();
            PW_SpawnSystem.Instance.Reset();
            PW_SpawnSystem.Instance.SelectSpawnPoint(-1);
        }

        public void OnCallEnd()
        {
            OnEndCalled.Invoke();
            if(PlayerController.GlobalPlayer != null)
                PlayerController.GlobalPlayer.ExitMatch();

            MultiplayerUtilities.BackToHangar();
        }

        public void SpectatePreviousShip()
        {
            // There is no null check here, so the local player must exist when these handlers run.
            PlayerController.GlobalPlayer.SpectatePreviousShip();
        }

        public void SpectateNextShip()
        {
            PlayerController.GlobalPlayer.SpectateNextShip();
        }

        private void OnDisable()
        {
            SetCanvas(_bgBlack, false);
            // This also stops a running countdown, so no forced respawn happens while the overlay
            // is disabled.
            StopAllCoroutines();
        }
    }
}
