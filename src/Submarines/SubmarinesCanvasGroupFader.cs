/*
 * Canvas group fader whose background blurs whatever is behind it by capturing the screen into a
 * UIEffectCapturedImage. When the pop-up background is turned on, it captures at once if a parent
 * Canvas exists, or polls until one appears. Every frame with a target alpha of zero turns the
 * capture off.
 */
using System.Collections;
using Coffee.UIExtensions;
using DraviBex.UI;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Submarines
{
    public class SubmarinesCanvasGroupFader : CanvasGroupFader
    {
        [SerializeField]
        private UIEffectCapturedImage _capture;

        private float _currentValue;

        private void Start()
        {

        }

        protected override void SetPopupBackgroundState(bool b)
        {
            base.SetPopupBackgroundState(b);
            if (b)
            {
                if (gameObject.GetComponentInParent<Canvas>() != null)
                {
                    Capture(b);
                }
                else
                {
                    StartCoroutine(WaitCanvas());
                }
            }

        }
        /// <summary>
        /// If the field is unset, a component is added. If it is set, it is looked up again on this
        /// object, which replaces the assigned reference.
        /// </summary>
        public void Capture(bool b)
        {
            if (_capture == null)
            {
                _capture = gameObject.AddComponent<UIEffectCapturedImage>();
            }
            else
            {
                _capture = GetComponent<UIEffectCapturedImage>();
            }

            if (_capture != null)
            {
                _capture.enabled = b;
                if (b)
                {
                    _capture.Capture();
                }
            }
            
        }

        IEnumerator WaitCanvas()
        {
            while (gameObject.GetComponentInParent<Canvas>() == null)
            {
                // Polls every 0.05 seconds. If no parent Canvas ever appears, it keeps waiting
                // until the object is disabled or destroyed.
                yield return new WaitForSeconds(0.05f);
            }

            Capture(true);
        }

        /// <summary>
        /// The alpha lives in a plain float field on this component.
        /// </summary>
        protected override float CurrentAlpha { get { return _currentValue; } set { _currentValue = value; } }


        public override void Update()
        {
            base.Update();

            if (this._targetAlpha == 0)
            {
                Capture(false);
            }
        }
    }
}
