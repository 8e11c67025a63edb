/*
 * Fills a message box prefab from its base view's fields. The text setters write straight into
 * TextMeshPro labels, and UpdateView picks the icon sprite and shows each button only when its
 * label has text. About 0.1 seconds after UpdateView, a captured-image background is enabled.
 * PlayHideAnim closes that background through the animator and a slide, then calls back.
 * ShowPlayerId optionally adds a player id and version line.
 */
using System;
using Coffee.UIExtensions;
using DG.Tweening;
using Submarines;
using DraviBex.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Submarines
{
    public class MessageBoxView : GenericMessageBoxView
    {
        [SerializeField]
        protected TextMeshProUGUI _captionTMP;

        [SerializeField]
        protected TextMeshProUGUI _descriptionTMP;

        [SerializeField]
        protected TextMeshProUGUI _buttonLabelATMP;
        
        [SerializeField]
        protected TextMeshProUGUI _buttonLabelBTMP;

        [SerializeField]
        TextMeshProUGUI _playerId;

        [SerializeField]
        TextMeshProUGUI _version;
        
        [SerializeField]
        RectTransform _content;

        [SerializeField] 
        UIEffectCapturedImage _capture;

        [SerializeField]
        Animator _captureAnim;

        public override string Caption
        {
            set { _captionTMP.text = value; }
        }
        
        public override string Description
        {
            set { _descriptionTMP.text = value; }
        }

        public override string ButtonA
        {
            set
            {
                _buttonLabelATMP.text = value;
            }
        }

        public override string ButtonB
        {
            set
            {
                _buttonLabelBTMP.text = value;
                // Unlike ButtonA, setting B also toggles the button at once, and hides it for a
                // null or empty label.
                _buttonB.SetActive(!string.IsNullOrEmpty(value));
            }
        }

        public override void UpdateView()
        {
            var isIconExist = false;
            // The loop does not break, so when several sprites share the requested name the last
            // one wins; the icon stays hidden when none match.
            for (var i = 0; i < _sprites.Length; i++)
            {
                if (_sprites[i] != null && _sprites[i].name == _sprite)
                {
                    if (_icon != null)
                    {
                        _icon.gameObject.SetActive(true);
                        _icon.overrideSprite = _sprites[i];
                    }
                    isIconExist = true;
                }
            }
            
            if (!isIconExist && _icon != null)
            {
                _icon.gameObject.SetActive(false);
            }
            
            // Reads back the label text rather than a stored value, so labels set through ButtonA
            // and ButtonB decide visibility here.
            _buttonA.SetActive(!string.IsNullOrEmpty(_buttonLabelATMP.text));
            _buttonB.SetActive(!string.IsNullOrEmpty(_buttonLabelBTMP.text));
            
            // Delays the capture effect by 0.1 seconds through Unity's Invoke, which calls
            // OnEffect by name.
            Invoke(nameof(OnEffect), 0.1f);
        }

        private void OnEffect()
        {
            if (_capture != null)
            {
                _capture.gameObject.SetActiveFast(true);
            }
        }
        
        public override void ShowDescription(bool show = true)
        {
            // Prefers the base class description object and falls back to the TextMeshPro label
            // only when the former is null.
            if (_description != null)
            {
                _description.gameObject.SetActive(show);
            }
            else if (_descriptionTMP != null)
            {
                _descriptionTMP.gameObject.SetActive(show);
            }
        }

        public void PlayHideAnim(Action callback)
        {
            _captureAnim.SetBool("Close", true);
            // Slides content up to local Y 850 over 0.2 seconds. The capture is disabled and
            // callback run only when the tween completes, so callback must not be null.
            _content.transform.DOLocalMoveY(850, 0.2f).OnComplete(() =>
            {
                if (_capture != null)
                {
                    _capture.gameObject.SetActiveFast(false);
                }
                
                callback();
            });
        }
        
        public void ShowPlayerId(string value, string version)
        {
            // An empty version hides its label, but an empty id returns early and leaves the
            // version label as it was.
            if (string.IsNullOrEmpty(version))
            {
                _version.gameObject.SetActive(false);
            }
            
            if (string.IsNullOrEmpty(value))
            {
                if (_playerId != null)
                {
                    _playerId.gameObject.SetActive(false);
                }
                return;
            }

            if (_playerId != null)
            {
                _playerId.gameObject.SetActive(true);
                _playerId.text = value;
                _version.gameObject.SetActive(true);
                _version.text = version;
            }
        }
    }
}
