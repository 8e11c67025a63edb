/*
 * Shows a soft-currency shop item labelled with its reward amount text. Its purchase prompt quotes
 * that amount and the item's price, and on OK buys the item through the shared logic command.
 */
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
	public class UiPremiumShopItemTypeSoft : UiPremiumShopItemType
	{
		private string amount;

		protected override void SetName(PremiumShopItemVisualData data)
		{
			string text = "";
			var rewards = _submarinePremium.GetRewards(data.Def.Id);
			foreach (var reward in rewards)
			{
				// Amounts are appended with no separator, so with a single reward the label is
				// just that amount.
				text += reward.Amount.ToString();
			}
			// Cached so ShowMessage can quote it, which means SetName has to run before the buy
			// prompt is built.
			amount = text;
			SetText(_nameTM, text);
		}

		protected override MessageBoxDef ShowMessage(PremiumShopItemVisualData item, PriceDef price)
		{
			return new MessageBoxDef
			{
				Caption = _localization.Get("PremiumShopBuy"),
				Description = string.Format(_localization.Get("PremiumShopBuyDescription"), string.Format(_localization.Get("offer_soft_currency"), amount), price.CurrencyAmount, _localization.Get(price.CurrencyType.ToString())),
				ButtonALabel = _localization.Get("OK"),
				ButtonAAction = delegate
				{
					DraviBex.SharedLogicClient.SharedLogicCommand.SubmarinePremiumShopModule.BuyPremiumItemForHard(item.Def.Id);
				},
				ButtonBLabel = _localization.Get("CANCEL"),
				ButtonBAction = delegate
				{
				}
			};
		}
	}
}
