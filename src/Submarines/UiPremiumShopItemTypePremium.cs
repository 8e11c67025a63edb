/*
 * Builds this premium item's label by inserting the last reward's amount into its localized name
 * format.
 */
namespace Submarines
{
	public class UiPremiumShopItemTypePremium : UiPremiumShopItemType
	{
		protected override void SetName(PremiumShopItemVisualData data)
		{
			string text = "";
			var rewards = _submarinePremium.GetRewards(data.Def.Id);
			foreach (var reward in rewards)
			{
				text = reward.Amount.ToString();
			}
			SetText(_nameTM, string.Format(_localization.Get(data.Name), text));
		}
	}
}
