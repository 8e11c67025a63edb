/*
 * Runs the boat-selection menu: a grid of owned submarine slots, one buyable slot, an optional
 * boat offer slot and locked placeholder cells. Slot objects are created once in Init from
 * MaxSlots and the grid cell count. UpdateSlotsInfo then sets their states and visibility from the
 * submarine module each time slots change, the menu is enabled, or the selection changes.
 * Selecting an occupied slot shows its stats and makes it the active submarine through a
 * shared-logic command. Sale, slot purchase and upgrades use module commands or open other
 * screens.
 */
using System.Collections.Generic;
using System.Linq;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using S;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSelectBoatMenuController : UiMenuBaseController
    {
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private SubmarineSpecialOffersModule _offerModule;
        [Dependency]
        private Definitions _definitions;
        [Dependency]
        private MoneyModule _moneyModule;
        [Dependency]
        private LockerModule _lockerModule;
        [SerializeField]
        private UiSlotItem _slotPrefab;
        [SerializeField]
        private UiSlotOffer _slotOfferPrefab;
        [SerializeField]
        private UiSlotEmpty _slotEmptyPrefab;
        [SerializeField]
        private Transform _boatsPanel;
        /// <summary>
        /// Total grid cells the menu fills, counting owned, buy, offer and placeholder cells.
        /// </summary>
        [SerializeField]
        private int countAllSlots;
        [SerializeField]
        private UiFullBoatInfo _fullBoatInfo;
        [SerializeField]
        private Button _saleButton;
        [SerializeField]
        private Button _upgrageButton;
        [SerializeField]
        private GameObject _newBoatsAttention;
        private UiSlotOffer _offerSlot;
        /// <summary>
        /// The highlighted slot; OnSelectBoat and OnSaleBoat read its Index, so it must be set by
        /// SelectBoatSlot first.
        /// </summary>
        private UiSlotItem _selectedSlot;

        [SerializeField] private Scrollbar _scrollVertical;
        private List<UiSlotItem> _slots = new List<UiSlotItem>();
        private List<UiSlotEmpty> _slotsEmpty = new List<UiSlotEmpty>();

        private void Start()
        {
            // Dependencies are injected here, so Init and anything that uses the module must run
            // after this.
            ContainerHolder.Container.BuildUp(this);
            Init();
        }

        private void Init()
        {
            //Slots
            for (int i = 0; i < _submarinesModule.MaxSlots; i++)
            {
                // One slot per possible submarine slot; extra ones are shown or hidden later,
                // never created again.
                UiSlotItem slot = Instantiate(_slotPrefab, _boatsPanel);
                _slots.Add(slot);
            }

            // Clones are made before the template is hidden, so they start active.
            if (_slotPrefab != null)
                _slotPrefab.gameObject.SetActive(false);

            //Offer Slot
            _offerSlot = Instantiate(_slotOfferPrefab, _boatsPanel);

            if (_slotOfferPrefab != null)
                _slotOfferPrefab.gameObject.SetActive(false);

            //Empty Slots

            int columnsCount = _boatsPanel.GetComponent<GridLayoutGroup>().constraintCount;

            // Placeholder count: total cells minus owned slots, minus one more while slots can
            // still be bought, leaving room for the buy cell; e.g. 12 cells, 4 owned of 8 max
            // gives 7.
            int emptySubmarineSlots = _submarinesModule.SlotsCount < _submarinesModule.MaxSlots
                ? countAllSlots - _submarinesModule.SlotsCount - 1  // +1 Slot to buy
                : countAllSlots - _submarinesModule.SlotsCount;

            // A non-negative count is used as is. A negative one goes through a remainder by the
            // grid's column count, and C# keeps the dividend's sign: 3 columns and -1 gives 3 -
            // (-1) = 4.
            int columnsToFill = emptySubmarineSlots < 0 ? columnsCount - emptySubmarineSlots % columnsCount : emptySubmarineSlots;

            for (int i = 0; i < columnsToFill; i++)
            {
                UiSlotEmpty slot = Instantiate(_slotEmptyPrefab, _boatsPanel);
                _slotsEmpty.Add(slot);
            }

            if (_slotEmptyPrefab != null)
                _slotEmptyPrefab.gameObject.SetActive(false);

            // Slot purchases and sales rebuild the grid; buying a boat and changing the active
            // index move the selection.
            _submarinesModule.OnBuyNextSlot.Subscribe(UpdateSlotsInfo);
            _submarinesModule.OnSaleSubmarine.Subscribe(UpdateSlotsInfo);
            _submarinesModule.OnBuySubmarine.Subscribe(SelectNewSubmarine);
            _submarinesModule.OnChangeSelectedSubmarineIndex.Subscribe(SelectSubmarine);

            UpdateSlotsInfo();

            // Scrolls the list to its top.
            if (_scrollVertical != null)
                _scrollVertical.value = 1;
        }

        private void UpdateSlotsInfo()
        {
            // Ensures that only one slot past the owned ones becomes the buy slot.
            bool setBuySlot = false;

            for (int i = 0; i < _slots.Count; i++)
            {
                UiSlotItem slot = _slots[i];
                slot.Selected = false;

                // Owned slots show Empty or Occupied from the module, and the active submarine's
                // slot is marked.
                if (i < _submarinesModule.SlotsCount)
                {
                    slot.SetState(i, _submarinesModule.SlotIsEmpty(i) ? UiSlotItem.State.Empty : UiSlotItem.State.Occupied);
                    slot.IsActive = i == _submarinesModule.ActiveSubmarineIndex;
                    slot.gameObject.SetActive(true);
                }
                else if (!setBuySlot && _submarinesModule.SlotAvailableToBuy())        // set the first from all available slots to buy
                {
                    slot.SetState(i, UiSlotItem.State.BuySlot);
                    slot.gameObject.SetActive(true);

                    setBuySlot = true;
                }
                else
                {
                    // Slots beyond the owned ones and the single buy slot are hidden.
                    slot.gameObject.SetActive(false);
                }
            }

            SetEmptySlotView();
            SetOfferSlotView();
            
            // Runs last, so the highlight lands on the active submarine after all states are
            // reset.
            SelectBoatSlot(_submarinesModule.ActiveSubmarineIndex);
        }

        private void SetOfferSlotView()
        {
            if (_offerModule.HasOffer(OfferType.BOAT))
            {
                _offerSlot.SetOfferSlot(_offerModule.GetCurrentOffer(OfferType.BOAT));
            }
            else
            {
                // With no boat offer, the offer cell is hidden and the placeholders absorb its
                // space through offerSlotExist.
                _offerSlot.gameObject.SetActiveFast(false);
            }
            
        }

        private void SetEmptySlotView()
        {
            List<SubmarineSlotDef> allSlots = _definitions.SubmarineSlotDefs;

            // An offer takes one grid cell, so it reduces the placeholder count by one.
            int offerSlotExist = _offerModule.HasOffer(OfferType.BOAT) ? 1 : 0;

            // Same arithmetic as in Init, minus the offer cell; e.g. 12 cells, 4 owned of 8, with
            // an offer gives 6 visible placeholders.
            int emptySlots = _submarinesModule.SlotsCount < _submarinesModule.MaxSlots
                ? countAllSlots - _submarinesModule.SlotsCount - 1 - offerSlotExist // + 1 slot to buy
                : countAllSlots - _submarinesModule.SlotsCount - offerSlotExist;

            // Placeholders were created once, so at most _slotsEmpty.Count can be shown.
            // Placeholder i shows the unlock level of slot definition i + SlotsCount + 1; e.g. 4
            // owned slots give definition 5 for the first placeholder. Past the end of the
            // definitions, the level view is not updated.
            for (int i = 0; i < _slotsEmpty.Count; i++)
            {
                UiSlotEmpty slot = _slotsEmpty[i];

                if (i < emptySlots)
                {
                    slot.gameObject.SetActive(true);
                    if ((i + _submarinesModule.SlotsCount + 1) < allSlots.Count)//+1,  так как последний добавляет по нужному условию UiSlotItem.State.BuySlot
                        slot.SetView(allSlots[i + _submarinesModule.SlotsCount + 1].UnlocksOnLevel);
                }
                else
                    slot.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// After a purchase the new boat is selected and made active, then this menu leaves through
        /// GoBack and is closed.
        /// </summary>
        private void SelectNewSubmarine(int serialId, int slotIndex)
        {
            SelectSubmarine(slotIndex);
            OnSelectBoat();
            _gui.GoBack();
            _gui.Close(gameObject);
        }

        private void SelectSubmarine(int slotIndex)
        {
            UpdateSlotsInfo();
            SelectBoatSlot(slotIndex);
        }

        /// <summary>
        /// slotIndex indexes _slots directly, so it must lie within 0..MaxSlots-1.
        /// </summary>
        private void SelectBoatSlot(int slotIndex)
        {
            if (_selectedSlot != null)
                _selectedSlot.Selected = false;

            _selectedSlot = _slots[slotIndex];
            _selectedSlot.Selected = true;

            _fullBoatInfo.ShowBoatStats(_submarinesModule.GetSubmarine(slotIndex));

            // Sale is offered only when more than one submarine is owned; upgrade only for the
            // active slot.
            _saleButton.gameObject.SetActive(_submarinesModule.GetAllSubmarines().Count > 1);
            _upgrageButton.gameObject.SetActive(slotIndex == _submarinesModule.ActiveSubmarineIndex);

            // Selecting a slot also makes it active when it is not already.
            OnSelectBoat();
        }

        /// <summary>
        /// Occupied slots are selected, Empty slots open the submarine tree for that slot, and
        /// BuySlot buys the next slot if the price can be paid. Other states are ignored.
        /// </summary>
        public void OnClickSlot(UiSlotItem slot)
        {
            if (slot.CurrentState == UiSlotItem.State.Occupied)
            {
                SelectBoatSlot(slot.Index);
                return;
            }

            if (slot.CurrentState == UiSlotItem.State.Empty)
            {
                var screen = _gui.Show<UiSubmarineTreeMenuController>(GuiScreenType.Screen);
                screen.SetSlotIndex(slot.Index);

                return;
            }

            if (slot.CurrentState == UiSlotItem.State.BuySlot)
            {
                if (_moneyModule.EnoughMoney(slot.Price.CurrencyType, slot.Price.CurrencyAmount))
                    SharedLogicCommand.SubmarinesModule.BuyNextSlot();
                else
                {
                    MessageBoxScreen.ShowNotEnoughMoney(slot.Price);
                }
            }
        }

        public void OnSelectBoat()
        {
            // Returns early for the already active slot, so repeated selection sends no command.
            if (_selectedSlot.Index == _submarinesModule.ActiveSubmarineIndex)
                return;

            SharedLogicCommand.SubmarinesModule.SetActiveSubmarine(_submarinesModule.GetSubmarine(_selectedSlot.Index).SerialId);
        }

        public void OnSaleBoat()
        {
            // The sale price comes from the submarine definition's price; the dialog shows its
            // amount times the repayment rate, in that currency.
            SubmarineDef submarineDef = _definitions.SubmarineDefDict[_submarinesModule.GetSubmarine(_selectedSlot.Index).ItemId];
            PriceDef priceDef = _definitions.PriceDefDict[submarineDef.PriceId];

            // The OK action reads the selected slot when pressed, not when the dialog opens.
            MessageBoxScreen.Show(new MessageBoxDef
            {
                Caption = _localization.Get("SaleSubmarine"),
                Description = string.Format(_localization.Get("SaleSubmarineDescription"), priceDef.CurrencyAmount * _moneyModule.GetRepaymentRate(), _localization.Get(priceDef.CurrencyType.ToString())),

                ButtonALabel = _localization.Get("OK"),
                ButtonBLabel = _localization.Get("CANCEL"),

                ButtonAAction = () => SaleSubmarine(_submarinesModule.GetSubmarine(_selectedSlot.Index))
            });
        }

        private void SaleSubmarine(SubmarineItem submarine)
        {

            SubmarineItem currentSubmarine = _submarinesModule.GetActiveSubmarine();
            int index = _submarinesModule.ActiveSubmarineIndex;

            // When the active boat is sold, the active boat moves first: to the next loaded slot,
            // or to the previous one when GetNextLoadedSlot returns -1.
            if (currentSubmarine.SerialId == submarine.SerialId)
            {
                if (_submarinesModule.GetNextLoadedSlot(index) != -1)
                    SharedLogicCommand.SubmarinesModule.NextSubmarine();
                else
                    SharedLogicCommand.SubmarinesModule.PrevSubmarine();
            }

            SharedLogicCommand.SubmarinesModule.SaleSubmarine(submarine.SerialId);
        }

        public void OnUpgradeBoat()
        {
            _gui.Show<UiWorkshopMenuController>(GuiScreenType.Screen);
        }

        public void OpenBoatTree()
        {
            var screen = _gui.Show<UiSubmarineTreeMenuController>(GuiScreenType.Screen);
            // Passes -1 instead of a slot index, unlike opening the tree from an Empty slot.
            screen.SetSlotIndex(-1);
        }

        private void OnEnable()
        {
            // Unity calls OnEnable before Start, so on first enable the module is not injected yet
            // and Init does the first refresh instead.
            if (_submarinesModule == null)
                return;

            UpdateSlotsInfo();
        }

        void Update()
        {
            // Re-evaluated every frame, so the marker follows LockerModule without an event.
            _newBoatsAttention.SetActive(_lockerModule.UnlockedSubmarines());
        }

        private void OnDestroy()
        {
            // If Start never ran, nothing was subscribed and there is nothing to remove.
            if (_submarinesModule == null)
                return;

            _submarinesModule.OnBuyNextSlot.Unsubscribe(UpdateSlotsInfo);
            _submarinesModule.OnSaleSubmarine.Unsubscribe(UpdateSlotsInfo);
            _submarinesModule.OnBuySubmarine.Unsubscribe(SelectNewSubmarine);
            _submarinesModule.OnChangeSelectedSubmarineIndex.Unsubscribe(SelectSubmarine);
        }

    }
}
