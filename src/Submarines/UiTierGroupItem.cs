/*
 * Holds one tier block of the store tree: premium, base and background panels that other code
 * reads through getters, plus a tier caption. The caption is localized through the injected
 * localization, so Awake must run before SetTier. OffBkg hides the background panel when one is
 * assigned.
 */
using DraviBex.Localization;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiTierGroupItem : MonoBehaviour
	{
		[Dependency]
		private ILocalization _localization;
		[SerializeField]
		private RectTransform _premiumBlock;
		[SerializeField]
		private RectTransform _baseBlock;
		[SerializeField]
		private RectTransform _bkgPanel;
		[SerializeField]
		private Text _tierNumber;

		public RectTransform PremiumBlock
		{
			get
			{
				return _premiumBlock;
			}
		}
		public RectTransform BaseBlock
		{
			get
			{
				return _baseBlock;
			}
		}
		public RectTransform Bkg
		{
			get
			{
				return _bkgPanel;
			}
		}
		public void Awake ()
		{
			ContainerHolder.Container.BuildUp (this);
		}
		public void SetTier (int tier)
		{
			// Tier 0 uses the "StoreBase" text; any other tier is put into the "StoreTier" format,
			// so 3 fills its {0} placeholder with 3.
			string text = ((tier != 0) ? string.Format (_localization.Get ("StoreTier"), tier) : _localization.Get ("StoreBase"));
			if (_tierNumber != null) {
				_tierNumber.text = text;
			}
		}
		public void OffBkg ()
		{
			if (_bkgPanel != null) {
				_bkgPanel.gameObject.SetActive (false);
			}
		}
		public void SetTierColor (Color color)
		{
		}
	}
}
