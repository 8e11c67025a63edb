/*
 * Drives the loading screen by showing the build version, revealing the player ID once shared
 * logic is available, and loading scenes asynchronously. The player ID label starts hidden and is
 * shown only after WaitId resolves a non-null ISharedLogic, which it polls every 0.05 seconds.
 * LoadAsyncScene is a coroutine the caller must start; it copies the load progress into up to two
 * fill images. OnDestroy stops every coroutine on this component, which ends any wait or load
 * still in progress.
 */
using System.Collections;
using I2.Loc;
using DraviBex.SharedLogicBase;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Submarines
{
    public partial class LoadingScreen : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _playerIDText;
        [SerializeField]
        private TextMeshProUGUI _gameVersionText;
        [SerializeField]
        private Image _targetImage;
        [SerializeField]
        private Image _progressImage1;
        [SerializeField]
        private Image _progressImage2;

        void Start()
        {           
            _playerIDText.gameObject.SetActive(false);
            StartCoroutine(WaitId());
            
            if (_gameVersionText != null)
            {
                _gameVersionText.text = BuildVersionHelper.GetBuildVersion();
            }
        }

        IEnumerator WaitId()
        {
            ISharedLogic sharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
            while (sharedLogic == null)
            {
                yield return new WaitForSeconds(0.05f);
                sharedLogic = ContainerHolder.Container.Resolve<ISharedLogic>();
            }
            if (_playerIDText != null && sharedLogic != null)
            {
                _playerIDText.gameObject.SetActive(true);
                _playerIDText.text = sharedLogic.PlayerId.ToString();
            }
        }
        
        private void SetImageScale()
        {
            var originalSize = _targetImage.rectTransform.rect.size;
            var parent = _targetImage.rectTransform.parent as RectTransform;
            var parentSize = parent.rect.size;

            // The larger of the width and height ratios makes the image cover the parent,
            // overflowing on one axis. For example, a parent of 1920x1080 and an image of
            // 1000x1000 give ratios of 1.92 and 1.08; 1.92 wins, so the image becomes 1920x1920.
            var ratio = Mathf.Max(parentSize.x / originalSize.x, parentSize.y / originalSize.y);

            var newSize = new Vector2(_targetImage.rectTransform.rect.width * ratio, _targetImage.rectTransform.rect.height * ratio);

            _targetImage.rectTransform.sizeDelta = newSize;
            
        }
        public IEnumerator LoadAsyncScene(string name)
        {
            var async = SceneManager.LoadSceneAsync(name);
            while (!async.isDone)
            {
                // Yielding a bool only waits one frame, so the fill images update once per frame
                // with progress in the range 0 to 1.
                yield return async.isDone;
                if (_progressImage1 != null)
                {
                    _progressImage1.fillAmount = async.progress;
                }

                if (_progressImage2 != null)
                {
                    _progressImage2.fillAmount = async.progress;
                }

            }
        }

        void OnDestroy()
        {
            StopAllCoroutines();
        }
    }
}
