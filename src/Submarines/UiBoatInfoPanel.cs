/*
 * Shows stats for the active submarine in an info subpanel, a main-stats subpanel and a perks
 * panel, and drives the previous/next arrows plus a special-offer button. After dependency
 * injection in Start, it subscribes to the module's selection-change event, so every switch of
 * active submarine funnels into SetInfo. SetInfo also runs on each re-enable, and OnDestroy undoes
 * the subscription and the button listeners.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using UnityDI;
using S;
using SharedLogicClient;
using UnityEngine.Events;
using DraviBex.UI;

namespace Submarines
{
    //Класс отображения информации о выбраном корабле в подменю - информация(боевой путь режим)
    public partial class UiBoatInfoPanel : MonoBehaviour
    {
        [Dependency]
        private SubmarinesModule _submarineModule;
        [Dependency]
        private SubmarineSpecialOffersModule _offersModule;
        [Dependency]
        private Gui _gui;
        [Dependency]
        private SubmarineCustomizationBehaviour _customizationBehaviour;
        [SerializeField]
        private Button _leftButton;
        [SerializeField]
        private Button _rightButton;
        [SerializeField]
        private Button _offerButton;
        [SerializeField]
        private UiBoatInfoBase _boatInfoPanel;
        [SerializeField]
        private UiBoatMainBase _boatMainPanel;
        [SerializeField]
        private UiPerksPanel _perksPanel;

        private void Start()
        {
            // Injection must come first, because the subscription and SetInfo below read the
            // injected modules.
            ContainerHolder.Container.BuildUp(this);

            _submarineModule.OnChangeSelectedSubmarineIndex.Subscribe(OnChangeActiveSubmarine);
            _leftButton.onClick.AddListener(PrevSubmarine);
            _rightButton.onClick.AddListener(NextSubmarine);
            _offerButton.onClick.AddListener(OnGoOffer);
            SetInfo();
        }

        private void OnEnable()
        {
            // Unity calls OnEnable before Start on first activation, so the modules are still
            // unset then. Start does the first SetInfo, and this line covers later re-enables.
            if (_submarineModule == null) return;
            SetInfo();
        }

        public void NextSubmarine()
        {
            // Does not redraw the panel itself; the redraw happens in OnChangeActiveSubmarine when
            // the module raises its selection-change event.
            SharedLogicCommand.SubmarinesModule.NextSubmarine();
        }

        public void PrevSubmarine()
        {
            SharedLogicCommand.SubmarinesModule.PrevSubmarine();
        }

        public void OnGoOffer()
        {
            // Resolves the current submarine offer to its boat name, then opens the buy menu for
            // that boat, loads it into the customization view and reports it to the locker module.
            var offer = _offersModule.GetCurrentOffer(OfferType.Submarine);
            var curBoat = _offersModule.GetBoatNameOnOffer(offer.OfferId);

            _gui.Show<UiBuySubmarineMenuController>().SetSubmarine(SubmarineStoreState.Special, curBoat, -1, true);
            _customizationBehaviour.LoadSubmarine(curBoat);
            SharedLogicCommand.LockerModule.OnSubmarineShown(curBoat);
        }

        //Установление информации по кораблю - текущему - в зависимости от активного экрана
        private void SetInfo()
        {
            var submarineItem = _submarineModule.GetActiveSubmarine();

            // Each subpanel is optional in the scene, so missing ones are skipped.
            if (_boatInfoPanel != null)
            {
                _boatInfoPanel.ShowStatsInfoBoat(submarineItem);
            }

            if (_boatMainPanel != null)
            {
                _boatMainPanel.ShowMainStatsBoat(submarineItem);
            }

            CheckButtons();
       
            if (_perksPanel != null)
            {
                _perksPanel.UpdatePerks();
            }
        }

        private void OnChangeActiveSubmarine(int slotIndex)
        {
            SetInfo();
        }
        
        private void CheckButtons()
        {
            var index = _submarineModule.ActiveSubmarineIndex;

            // GetPrevLoadedSlot and GetNextLoadedSlot return -1 when no loaded slot exists in that
            // direction, which hides the arrow. The offer button appears only where the next arrow
            // is hidden, and only when a submarine offer exists.
            _leftButton.gameObject.SetActive(_submarineModule.GetPrevLoadedSlot(index) != -1);
            _rightButton.gameObject.SetActive(_submarineModule.GetNextLoadedSlot(index) != -1);
            // если нет следующей лодки и массив отфильтрованных офферов не нулевой показываем кнопку
            _offerButton.gameObject.SetActiveFast(_submarineModule.GetNextLoadedSlot(index) == -1 && 
            _offersModule.HasOffer(OfferType.Submarine));
        }

        private void OnDestroy()
        {
            _submarineModule.OnChangeSelectedSubmarineIndex.Unsubscribe(OnChangeActiveSubmarine);    
            _leftButton.onClick.RemoveAllListeners();
            _rightButton.onClick.RemoveAllListeners();
            _offerButton.onClick.RemoveAllListeners();
        }
    }
}
