/*
 * Runs a chest's reward roulette. GenerateRewardItems resets the instant flag, reports Rolling,
 * fills the scroll and starts the Roll coroutine. Roll reports Stopping after RollingTime, then
 * raises ScrollFinished with the winning def once StoppingTime passes or the instant result button
 * is pressed. State changes leave only through OnSetState. The owner wires OnClose, OnReroll and
 * OnMultiReroll, which the close and reroll buttons call. _rolling holds the one running roll, so
 * a new roll replaces the old one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.UI;
using S;
using Submarines;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.Chests
{
    /// <summary>
    /// The roulette of a chest: it rolls the strip of rewards, slows down, and hands over the
    /// winning reward; its buttons close it, roll again or show the result at once.
    /// </summary>
    public class UiRouletteMechanic : MonoBehaviour
    {
        /// <summary>
        /// Both are in seconds of scaled game time, as WaitForSeconds and Time.time both follow
        /// Time.timeScale: 1 s of Rolling, then up to 0.5 s of Stopping.
        /// </summary>
        private const float RollingTime = 1f;
        private const float StoppingTime = 0.5f;

        [SerializeField]
        protected ChestRewardItemsScroll _itemsScroll;
        [SerializeField]
        protected RectTransform _finalReward;
        [SerializeField]
        protected GameObject _centralCursor;
        [SerializeField]
        protected Button _closeButton;
        [SerializeField]
        protected Button _instantResultButton;
        [SerializeField]
        protected UIColorButtonPrice _rerollButtonView;
        [SerializeField]
        protected UIColorButtonPrice _rerollPackButtonView;

        /// <summary>
        /// Single-delegate fields set by the owner; each call site checks for null, so any of them
        /// may be left unset.
        /// </summary>
        public Action OnClose;
        public Action OnReroll;
        public Action OnMultiReroll;
        public Action OnAdsAction;
        public Action<ChestShopState> OnSetState;

        /// <summary>
        /// Raised once per finished roll with items[win], after _rolling is cleared.
        /// </summary>
        public event Action<ChestsRewardDef> ScrollFinished;

        /// <summary>
        /// Non-null only while a Roll coroutine is running; GenerateRewardItems stops it before
        /// starting another.
        /// </summary>
        private Coroutine _rolling;
        /// <summary>
        /// Set by the instant result button and read by Roll; reset at the start of every roll.
        /// </summary>
        private bool _instantResult;

        /// <summary>
        /// Both buttons are optional, and listeners are added once here, so clicks work only after
        /// Awake has run.
        /// </summary>
        protected virtual void Awake()
        {
            if (_closeButton != null)
            {
                _closeButton.onClick.AddListener(OnCloseClick);
            }
            if (_instantResultButton != null)
            {
                _instantResultButton.onClick.AddListener(OnInstantResultClick);
            }
        }

        /// <summary>
        /// Rolls the items: after a second the roll slows down, and half a second later (or at
        /// once, with the instant result button) it stops on the winning item.
        /// </summary>
        public void GenerateRewardItems(List<ChestsRewardDef> items, int win)
        {
            // Cleared first so that a click from an earlier roll does not cut this one short.
            _instantResult = false;
            SetState(ChestShopState.Rolling);
            _itemsScroll.GenerateItems(items, win);
            // Stopping the earlier roll keeps its ScrollFinished from firing for stale items.
            if (_rolling != null)
            {
                StopCoroutine(_rolling);
            }
            // win must be a valid index into items, or this throws after the scroll has already
            // been filled.
            _rolling = StartCoroutine(Roll(items[win]));
        }

        private IEnumerator Roll(ChestsRewardDef reward)
        {
            // A click during this first second is not acted on yet: the flag is kept, and the loop
            // below then exits at once.
            yield return new WaitForSeconds(RollingTime);
            SetState(ChestShopState.Stopping);
            var end = Time.time + StoppingTime;
            // Checks once per frame, so an instant click ends the wait on the next frame;
            // otherwise it ends after 0.5 s, e.g. at Time.time 10.0 the wait runs until 10.5.
            while (Time.time < end && !_instantResult)
            {
                yield return null;
            }
            // Only the instant path jumps the scroll to its final reward here.
            if (_instantResult)
            {
                _itemsScroll.StopAtFinalReward();
            }
            // Cleared before raising the event, so a handler that starts a new roll keeps its new
            // _rolling rather than having it wiped.
            _rolling = null;
            if (ScrollFinished != null)
            {
                ScrollFinished(reward);
            }
        }

        public virtual void SetState(ChestShopState state)
        {
            if (OnSetState != null)
            {
                OnSetState(state);
            }
        }

        /// <summary>
        /// This version only activates _finalReward; rewardDef is not read here.
        /// </summary>
        public virtual void SetFinalReward(ChestsRewardDef rewardDef)
        {
            _finalReward.gameObject.SetActive(true);
        }

        public void SetCloseButtonState(bool active)
        {
            if (_closeButton != null)
            {
                _closeButton.gameObject.SetActive(active);
            }
        }

        public virtual void SetAdsButtonActive(bool active = false)
        {
        }

        /// <summary>
        /// Shows the single or the pack roll button with its price in keys; it rolls only when
        /// active.
        /// </summary>
        public virtual void SetRerollButtonView(int keyCount, bool isMulti, bool active = false)
        {
            // The pack button is used when isMulti is set; a missing view makes the call do
            // nothing.
            var view = isMulti ? _rerollPackButtonView : _rerollButtonView;
            if (view == null)
            {
                return;
            }
            view.gameObject.SetActive(true);
            view.SetPrice(MoneyType.Keys, keyCount);
            // The handler is replaced on each call rather than added, so repeated calls never
            // stack clicks. OnMultiReroll or OnReroll is read at click time, so a later assignment
            // still takes effect.
            view.OnClickEvent = () =>
            {
                var roll = isMulti ? OnMultiReroll : OnReroll;
                if (roll != null)
                {
                    roll();
                }
            };
            // The button is shown in both cases; active only chooses whether it responds.
            if (active)
            {
                view.Enable();
            }
            else
            {
                view.Disable();
            }
        }

        private void OnCloseClick()
        {
            // The state goes back to Preroll before the owner's OnClose runs.
            SetState(ChestShopState.Preroll);
            if (OnClose != null)
            {
                OnClose();
            }
        }

        private void OnInstantResultClick()
        {
            _instantResult = true;
        }
    }
}
