using System;
using DraviBex.ServerClientUtils;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// The result screen's rewards page: the experience the match brought and the close button.
    /// </summary>
    public class UiBattleRewardsPanel : MonoBehaviour
    {
        [Dependency]
        private PremiumModule _premiumModule;
        [Dependency]
        private BattleResultsModule _battleResultsModule;
        [Dependency]
        private SharedTime _sharedTime;
        [SerializeField]
        private Button _closeButton;
        [SerializeField]
        private UiBattleLevelProgress _levelProgress;

        public event Action OnClickClose;

        private void Awake()
        {
            ContainerHolder.Container.BuildUp(this);
            _closeButton.onClick.AddListener(OnCloseClick);
        }

        private void OnDestroy()
        {
            _closeButton.onClick.RemoveListener(OnCloseClick);
        }

        private void OnCloseClick()
        {
            if (OnClickClose != null)
            {
                OnClickClose();
            }
        }

        public void ShowRewards()
        {
            _levelProgress.SetData(_premiumModule.IsPremiumActive(_sharedTime.Now), _battleResultsModule.Result);
        }
    }
}
