/*
 * Shows a single chest reward together with a close button that closes the screen through Gui.
 * Each time the screen is enabled, it destroys the reward container's old children so that views
 * do not pile up across showings. SetData then adds one new reward view, scales the close button
 * to 1 over half a second, and activates the capture object.
 */
using UnityDI;
using S;
using DraviBex.Chests;
using DraviBex.SharedLogic.Modules;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSubmarinesChestRewardScreen : MonoBehaviour
    {
        [Dependency]
        private DraviBex.UI.Gui _gui;
        [Dependency]
        private ChestsRewardVisualizer _rewardVisualizer;
        [SerializeField]
        private Button _close;
        [SerializeField]
        private string _style;
        [SerializeField]
        private RectTransform _rewardContainer;
        [SerializeField]
        private Coffee.UIExtensions.UIEffectCapturedImage _capture;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);

            if (_close != null)
            {
                _close.onClick.AddListener(OnCloseRewardBauton);
            }
        }

        /// <summary>
        /// Clears before SetData adds the new view.
        /// </summary>
        private void OnEnable()
        {
            ClearItemsContainer();
        }

        private void OnDestroy()
        {
            if (_close != null)
            {
                _close.onClick.RemoveAllListeners();
            }
        }

        public void SetData(ChestsRewardDef rewardDef)
        {
            // Tweens the close button to full scale over 0.5 seconds.
            if (_close != null)
            {
                (_close.transform as RectTransform).DOScale(1f, 0.5f);
            }

            // Resolves the visualizer again, replacing the instance injected in Awake.
            _rewardVisualizer = ContainerHolder.Container.Resolve<ChestsRewardVisualizer>();
            var rewardView = _rewardVisualizer.GetRewardView(rewardDef, _style);

            _rewardContainer.AddChild(rewardView.transform);
            _capture.gameObject.SetActiveFast(true);
        }

        public void OnCloseRewardBauton()
        {
            _gui.Close(gameObject);
        }

        private void ClearItemsContainer()
        {
            // Unity defers Destroy until the end of the frame, so the children stay in place while
            // this loop runs over them.
            foreach (Transform item in _rewardContainer.transform)
            {
                Destroy(item.gameObject);
            }
        }
    }
}
