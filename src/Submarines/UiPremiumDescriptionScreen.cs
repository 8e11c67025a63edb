/*
 * Dialog that shows the premium multipliers and the remaining days, with buttons to open the
 * premium shop or close. SetData fills the texts, injects dependencies and attaches the button
 * listeners. Closing sets the capture animator's Close flag and slides the content up. When the
 * slide finishes, it removes the listeners and closes the dialog through Gui.
 */
using System;
using DG.Tweening;
using DraviBex.UI;
using DraviBex.Utils;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiPremiumDescriptionScreen : MonoBehaviour
    {
        [Dependency]
        private Gui _gui;
        [SerializeField]
        private Coffee.UIExtensions.UIEffectCapturedImage _capture;
        [SerializeField]
        private Animator _captureAnim;
        [SerializeField]
        private RectTransform _content;
        [SerializeField]
        private TextMeshProUGUI _expValue;
        [SerializeField]
        private TextMeshProUGUI _moneyValue;
        [SerializeField]
        private TextMeshProUGUI _ptsValue;
        [SerializeField]
        private TextMeshProUGUI _daysValue;
        [SerializeField]
        private Button _buyButton;
        [SerializeField]
        private Button _okButton;

        public void SetData(float expKoeff, float moneyKoeff, float ptsKoeff, int days)
        {
            _capture.gameObject.SetActiveFast(true);
            // Each multiplier is shown with an X prefix, so 1.5 becomes X1.5. SetText skips any
            // text field left unassigned.
            SetText(_expValue, "X" + expKoeff.ToString());
            SetText(_moneyValue, "X" + moneyKoeff.ToString());
            SetText(_ptsValue, "X" + ptsKoeff.ToString());
            SetText(_daysValue, days.ToString());
            // Injection happens here, not in Start, so _gui is only set once SetData has run.
            // HideAnim resolves Gui itself when it is still null.
            ContainerHolder.Container.BuildUp(this);
            // Listeners are removed in OnClose, which runs only after the hide slide completes.
            if (_buyButton != null)
                _buyButton.onClick.AddListener(OnGoShop);
            if (_okButton != null)
                _okButton.onClick.AddListener(HideAnim);
        }

        void SetText(TextMeshProUGUI text, string data)
        {
            if (text != null)
                text.text = data;
        }

        void OnClose()
        {
            if (_buyButton != null)
                _buyButton.onClick.RemoveAllListeners();
            if (_okButton != null)
                _okButton.onClick.RemoveAllListeners();
        }

        public void OnGoShop()
        {
            HideAnim();
            UiPremiumShopMenu premShop = _gui.Show<UiPremiumShopMenu>(GuiScreenType.Screen, false);
            premShop.WaitForEndFrame(() => { premShop.SelectTab("PremiumSub", false); });
        }

        /// <summary>
        /// Slides the content to local Y 800 over 0.2 s and calls the callback when the tween
        /// completes.
        /// </summary>
        public void PlayHideAnim(Action callback)
        {
            _content.transform.DOLocalMoveY(800f, 0.2f).OnComplete(() => callback());
        }

        /// <summary>
        /// Closing waits for the slide, so the dialog stays visible until the animation ends.
        /// </summary>
        public void HideAnim()
        {
            if (_gui == null) _gui = ContainerHolder.Container.Resolve<Gui>();
            _captureAnim.SetBool("Close", true);
            PlayHideAnim(() =>
            {
                OnClose();
                _gui.Close(gameObject);
            });
        }
    }
}
