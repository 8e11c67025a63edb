/*
 * Drives the purchase screen for one submarine. SetSubmarine stores the item, state and slot, then
 * fills in the boat info. It picks one of two buy paths: an in-game currency price handled by
 * OnTryToBuy, or a store SKU handled by OnClickBuyPremium. A Special state switches the screen to
 * the limited offer view. Soft-currency purchases are sent as shared-logic commands, and the
 * module's OnBuySubmarine event later calls OnBuySubmarineComplete, which closes the screen and
 * equips the new boat. Screen events reload the active submarine into the customization preview.
 */
using System;
using System.Collections.Generic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiBuySubmarineMenuController : UiMenuBaseController, IScreen
	{
		[Dependency]
		private SubmarinesModule _submarinesModule;
		[Dependency]
		private SubmarineSpecialOffersModule _offersModule;
		[Dependency]
		private MoneyModule _moneyModule;
		[Dependency]
		private LockerModule _lockerModule;
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[Dependency]
		private DraviBex.PremiumShop.Purchaser _purchaser;
		[Dependency]
		private SubmarineCustomizationBehaviour _customizationBehaviour;
		[SerializeField]
		private List<Sprite> btnImages;
		[SerializeField]
		private List<Material> btnMaterials;
		[SerializeField]
		private UiFullBoatInfo _fullBoatInfo;
		[SerializeField]
		private RectTransform _premBoatInfo;
		[SerializeField]
		private UIPriceItem _priceItem;
		[SerializeField]
		private UIColorButton _buyButtonColor;
		[SerializeField]
		private Button _buyButton;
		[SerializeField]
		private Button _backHangarButton;
		[SerializeField]
		private Button _offersButton;
		[SerializeField]
		private TextMeshProUGUI _priceText;
		[SerializeField]
		private TextMeshProUGUI _priceOfferText;
		[SerializeField]
		private TextMeshProUGUI _buyButtonNameText;
		[SerializeField]
		private TextMeshProUGUI _buyButtonLockText;
		[SerializeField]
		private Image _buyButtonLockImage;
		[SerializeField]
		private GameObject _requirementsPanel;
		[SerializeField]
		private TextMeshProUGUI _requirementsText;
		[SerializeField]
		private TextMeshProUGUI _requirementsLvlInfo;
		/// <summary>
		/// Invoked after a purchase completes; the constructor sets it to an empty delegate so
		/// callers can add to it without a null check.
		/// </summary>
		public Action OnBuySubmarineAction;
		private string _itemId;
		/// <summary>
		/// Selects the button and requirements view in SetState; OnTryToBuy refuses to buy while it
		/// is Locked.
		/// </summary>
		private SubmarineStoreState _state;
		/// <summary>
		/// Target hangar slot; -1 means no slot was given, so OnTryToBuy asks the module for an
		/// empty one.
		/// </summary>
		private int _slotIndex;

		public UiBuySubmarineMenuController()
		{
			OnBuySubmarineAction = () => { };
			btnImages = new List<Sprite>();
			btnMaterials = new List<Material>();
		}

		private void Awake()
		{
			// Injection has to run before the subscriptions below, because they use the injected
			// modules.
			ContainerHolder.Container.BuildUp(this);
            _submarinesModule.OnBuySubmarine.Subscribe(OnBuySubmarineComplete);
            _purchaser.OnPurchaseSuccessfull += OnProductsSuccess;
        }

        protected void OnProductsSuccess(string productId)
        {
            
        }

		/// <summary>
		/// Builds the screen for one submarine. An empty SkuId means a price definition paid in
		/// game money; otherwise the store's price string is shown and the premium purchase path is
		/// used. Listeners are cleared before each AddListener so that calling this again for
		/// another boat does not stack handlers.
		/// </summary>
		public void SetSubmarine(SubmarineStoreState state, string itemId, int slotIndex, bool isHangar = false)
		{
			_itemId = itemId;
			_state = state;
			_slotIndex = slotIndex;
			var def = _definitions.SubmarineDefDict[_itemId];
			_premBoatInfo.gameObject.SetActive(def.IsPremium);
			SetFullInfo(_itemId);
			if (string.IsNullOrEmpty(def.SkuId))
			{
				SetPriceInfo(def.PriceId);
				_priceItem.SetActiveView(true);
				_priceText.gameObject.SetActive(false);
				GameObjectUtils.SetActiveFast(_buyButtonNameText.gameObject, true);
				if (_buyButton != null)
				{
					_buyButton.onClick.RemoveAllListeners();
					_buyButton.onClick.AddListener(OnTryToBuy);
				}
			}
			else
			{
				_priceItem.SetActiveView(false);
				_priceText.gameObject.SetActive(true);
				GameObjectUtils.SetActiveFast(_buyButtonNameText.gameObject, false);
				_priceText.text = _purchaser.GetPriceString(def.SkuId, 1);
				if (_buyButton != null)
				{
					_buyButton.onClick.RemoveAllListeners();
					_buyButton.onClick.AddListener(OnClickBuyPremium);
				}
			}
			// Resets to the normal buy button; SetState below may switch back to the offer view
			// for Special boats.
			OfferView(false);
			if (isHangar)
			{
				SetBackHangarButton(true);
			}
			else
			{
				SetBackHangarButton(false);
			}
			SetState(_state, def);
		}
		
		/// <summary>
		/// Returns without changes unless the current submarine offer is for itemId. It hides the
		/// buy button, shows the offers button, and binds that button to buying the offer's SKU at
		/// the store price.
		/// </summary>
		public void SetSubmarineOffer(string itemId)
		{
			var offer = _offersModule.GetCurrentOffer(OfferType.Submarine);
			if (_offersModule.GetBoatNameOnOffer(offer.OfferId) != itemId)
			{
				return;
			}
			var def = _definitions.SubmarineDefDict[_itemId];
			_premBoatInfo.gameObject.SetActive(def.IsPremium);
			SetFullInfo(_itemId);
			OfferView(true);
			if (_backHangarButton != null)
			{
				_backHangarButton.onClick.RemoveAllListeners();
				_backHangarButton.onClick.AddListener(OnClose);
			}
			if (_offersButton != null)
			{
				_offersButton.onClick.RemoveAllListeners();
				_offersButton.onClick.AddListener(() => { OnBuyOffer(offer); });
			}
			if (_priceOfferText != null)
			{
				_priceOfferText.text = _purchaser.GetPriceString(_offersModule.GetPriceSkuId(offer), 1);
			}
		}

		/// <summary>
		/// Listeners are rebound even when the button is hidden, so it always closes this screen.
		/// </summary>
		private void SetBackHangarButton(bool isActive)
		{
			if (_backHangarButton != null)
			{
				_backHangarButton.onClick.RemoveAllListeners();
				GameObjectUtils.SetActiveFast(_backHangarButton.gameObject, isActive);
				_backHangarButton.onClick.AddListener(OnClose);
			}
		}

		private void OfferView(bool isOffer)
		{
			if (_buyButton != null)
			{
				GameObjectUtils.SetActiveFast(_buyButton.gameObject, !isOffer);
			}
			if (_offersButton != null)
			{
				GameObjectUtils.SetActiveFast(_offersButton.gameObject, isOffer);
			}
		}

		private void OnClose()
		{
			_gui.GoBack();
			_gui.Close(gameObject);
		}

		/// <summary>
		/// GetEmptySlot returns -1 when no slot is free; the offer is refused only when no slot is
		/// free and none can be bought.
		/// </summary>
		private void OnBuyOffer(SpecialOfferState offer)
		{
			var emptySlot = _submarinesModule.GetEmptySlot();
			if ((!_submarinesModule.SlotAvailableToBuy()) && emptySlot == -1)
			{
				MessageBoxScreen.Show(new MessageBoxDef
                {
                  Caption = _localization.Get("AllSlot"),
                  Description = _localization.Get("AllSlotDescription"),
                  ButtonALabel = _localization.Get("OK"),
                  ButtonAAction = () => { }
                });
				return;
			}
			_purchaser.BuyProductID(_offersModule.GetPriceSkuId(offer));
		}

		/// <summary>
		/// Locked shows a red button with the requirements panel. Premium, Unlocked and AlreadyHas
		/// show a green button without it. Special hands off to the offer view. Any other value
		/// leaves the view as it was.
		/// </summary>
		private void SetState(SubmarineStoreState state, SubmarineDef def)
		{
			switch (state)
			{
				case SubmarineStoreState.Locked:
					SetButtonView(true, _localization.Get("Ships/" + def.Id));
					SetRequirementsView(true, def);
					break;
				case SubmarineStoreState.Premium:
				case SubmarineStoreState.Unlocked:
				case SubmarineStoreState.AlreadyHas:
					SetButtonView(false, _localization.Get("Ships/" + def.Id));
					SetRequirementsView(false, def);
					break;
				case SubmarineStoreState.Special:
					SetSubmarineOffer(def.Id);
					break;
			}
		}

		/// <summary>
		/// Resolves a slot, then buys. Premium boats may go ahead without a free slot if another
		/// slot can still be bought. In every other case, having no slot shows a dialog: either an
		/// offer to buy the next slot at its price, or an "all slots" notice when none remain.
		/// </summary>
		public void OnTryToBuy()
		{
			if (_state == SubmarineStoreState.Locked)
			{
				return;
			}
			if (_slotIndex == -1)
			{
				_slotIndex = _submarinesModule.GetEmptySlot();
			}
			var submarineDef = _submarinesModule.GetSubmarineDef(_itemId);
			// Non-short-circuit &, so SlotAvailableToBuy is called whatever IsPremium is.
			var availableWithoutSlot = submarineDef.IsPremium & _submarinesModule.SlotAvailableToBuy();
			if (!availableWithoutSlot && _slotIndex == -1)
			{
				MessageBoxDef messageBoxData;
				if (_submarinesModule.SlotAvailableToBuy())
				{
					var price = _definitions.PriceDefDict[_submarinesModule.GetNextSlot().PriceId];
					messageBoxData = new MessageBoxDef
					{
						Caption = _localization.Get("NoEmptySlot"),
						Description = string.Format(_localization.Get("NoEmptySlotDescription"),
							_localization.Get(price.CurrencyType.ToString()), price.CurrencyAmount),
						ButtonALabel = _localization.Get("OK"),
						ButtonAAction = () =>
						{
							// Money is checked again when OK is pressed. After BuyNextSlot, the
							// newly freed slot is read back before BuySubmarine uses _slotIndex.
							if (_moneyModule.EnoughMoney(price))
							{
								SharedLogicCommand.SubmarinesModule.BuyNextSlot();
								_slotIndex = _submarinesModule.GetEmptySlot();
								BuySubmarine();
							}
							else
							{
								// On a shortfall the dialog is given OnTryToBuy as its callback,
								// so the flow can start over.
								MessageBoxScreen.ShowNotEnoughMoney(price, OnTryToBuy);
							}
						},
						ButtonBLabel = _localization.Get("CANCEL"),
						ButtonBAction = () => { }
					};
				}
				else
				{
					messageBoxData = new MessageBoxDef
					{
						Caption = _localization.Get("AllSlot"),
						Description = _localization.Get("AllSlotDescription"),
						ButtonALabel = _localization.Get("OK"),
						ButtonAAction = () => { }
					};
				}
				MessageBoxScreen.Show(messageBoxData);
				return;
			}
			BuySubmarine();
		}

		private void BuySubmarine()
		{
			// The price comes from _priceItem, which SetPriceInfo filled from the boat's PriceId.
			if (_moneyModule.EnoughMoney(_priceItem.GetDef))
			{
				// The purchase is only issued here; the screen reacts later through
				// OnBuySubmarineComplete.
				SharedLogicCommand.SubmarinesModule.BuyAndEquipSubmarine(_itemId, _slotIndex);
			}
			else
			{
				MessageBoxScreen.ShowNotEnoughMoney(_priceItem.GetDef, OnTryToBuy);
			}
		}

		/// <summary>
		/// Handler for the module's buy event: it closes this screen, makes the bought serial the
		/// active submarine, then notifies listeners.
		/// </summary>
		private void OnBuySubmarineComplete(int serial, int slot)
		{
			_gui.GoBack();
			_gui.Close(gameObject);
			SharedLogicCommand.SubmarinesModule.SetActiveSubmarine(serial);
			if (OnBuySubmarineAction != null)
			{
				OnBuySubmarineAction();
			}
		}

		public void OnBuyPremium()
		{
			var submarineDef = _submarinesModule.GetSubmarineDef(_itemId);
			_purchaser.BuyProductID(submarineDef.SkuId);
		}
		
		/// <summary>
		/// Starts the store purchase when a slot is free or can still be bought; otherwise it only
		/// shows the "all slots" notice.
		/// </summary>
		protected void OnClickBuyPremium()
		{
			var emptySlot = _submarinesModule.GetEmptySlot();
			if (_submarinesModule.SlotAvailableToBuy() || emptySlot != -1)
			{
				OnBuyPremium();
				return;
			}
			MessageBoxScreen.Show(new MessageBoxDef
			{
				Caption = _localization.Get("AllSlot"),
				Description = _localization.Get("AllSlotDescription"),
				ButtonALabel = _localization.Get("OK"),
				ButtonAAction = () => { }
			});
		}

		/// <summary>
		/// Undoes the Awake subscriptions so that the module and purchaser stop calling into a
		/// destroyed screen.
		/// </summary>
		private void OnDestroy()
		{
			_purchaser.OnPurchaseSuccessfull -= OnProductsSuccess;
			_submarinesModule.OnBuySubmarine.Unsubscribe(OnBuySubmarineComplete);
			if (_backHangarButton != null)
			{
				_backHangarButton.onClick.RemoveAllListeners();
			}
			if (_offersButton != null)
			{
				_offersButton.onClick.RemoveAllListeners();
			}
		}

		private void SetFullInfo(string id)
		{
			if (_fullBoatInfo != null)
			{
				_fullBoatInfo.ShowBoatInfo(id);
			}
		}

		private void SetPriceInfo(string id)
		{
			if (_priceItem != null)
			{
				_priceItem.SetDef(_definitions.PriceDefDict[id]);
			}
		}
		
		private void SetButtonView(bool isLock, string name)
		{
			SetLockImage(isLock);
			SetButtomNameText(isLock, name);
			if (isLock)
			{
				_buyButtonColor.ColorButton = ButtonColor.Red;
			}
			else
			{
				_buyButtonColor.ColorButton = ButtonColor.Green;
			}
		}

		/// <summary>
		/// Shows the panel, then fills the text from the first locker with the boat's tag that is
		/// still locked. If none are locked, the earlier text stays.
		/// </summary>
		private void SetRequirementsView(bool isActive, SubmarineDef def)
		{
			SetRequirementsPanelActiv(isActive);
			var lockerDefs = _definitions.LockerDefs.FindAll(l => l.Tag==def.LockerTagId);
			if (lockerDefs.Count> 0)
			{
				foreach (var lockerDef in lockerDefs)
				{
					if (_lockerModule.IsLocked(lockerDef))
					{
						var defsName = GetRequirementsText(lockerDef);
						SetRequirementsText(defsName);
						SetRequirementsLvlText(lockerDef.LockValue.ToString());
						break;
					}
					
				}
			}
		}
		
		private void SetLockImage(bool isLock)
		{
			if (_buyButtonLockImage != null)
			{
				_buyButtonLockImage.gameObject.SetActive(isLock);
			}
		}

		private void SetLockText(bool isLock)
		{
			if (_buyButtonLockText != null)
			{
				_buyButtonLockText.gameObject.SetActive(isLock);
			}
			
		}
		
		private void SetButtomNameText(bool isLock, string name)
		{
			if (_buyButtonNameText != null)
			{
				_buyButtonNameText.text = name;
			}
		}
		
		private void SetRequirementsPanelActiv(bool isActive)
		{
			if (_requirementsPanel != null)
			{
				_requirementsPanel.SetActive(isActive);
			}
		}

		private void SetRequirementsText(string text)
		{
			if (_requirementsText != null)
			{
				_requirementsText.text = string.Format("{0}", text);
			}
		}
		
		private void SetRequirementsLvlText(string text)
		{
			if (_requirementsLvlInfo != null)
			{
				_requirementsLvlInfo.text = string.Format("{0}", text);
			}
		}
		
		/// <summary>
		/// Returns the localized "Ships/" entry for the locker's LockDefId, or the "CANCEL" string
		/// when the locker is null.
		/// </summary>
		private string GetRequirementsText(LockerDef lockerDef)
		{
			if (lockerDef != null)
			{
				return _localization.Get("Ships/" + lockerDef.LockDefId);
			}
			return _localization.Get("CANCEL");
		}

		/// <summary>
		/// WillShow and WillClose do nothing. Show, close, activate and deactivate events reload
		/// the active submarine into the preview. Unknown values throw ArgumentOutOfRangeException.
		/// </summary>
		public void OnScreenEvent(ScreenEvent evt)
		{
			switch (evt)
			{
				case ScreenEvent.WillShow:
				case ScreenEvent.WillClose:
					break;
				case ScreenEvent.DidClose:
				case ScreenEvent.DidShow:
					_customizationBehaviour.LoadSubmarine(_submarinesModule.GetActiveSubmarine());
					break;
				case ScreenEvent.Activate:
				case ScreenEvent.Deactivate:
					_customizationBehaviour.LoadSubmarine(_submarinesModule.GetActiveSubmarine());
					break;
				default:
					throw new ArgumentOutOfRangeException("evt", evt, null);
			}
		}
	}
}
