/*
 * Fills a favourite-boat card from a submarine definition: localized title, full-size icon,
 * country flag and faction overlay colour. Dependencies are injected in Awake, so Initialize must
 * run after Awake.
 */
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIElementFavBoat : MonoBehaviour
	{
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private TMPro.TextMeshProUGUI _titleText;
		[SerializeField]
		private UnityEngine.UI.Image _submarineIcon;
		[SerializeField]
		private UnityEngine.UI.Image _flagIcon;
		[SerializeField]
		private UnityEngine.UI.Image _frameImage;
		[SerializeField]
		private UnityEngine.UI.Image _overlayImage;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public void Initialize(SubmarineDef def)
		{
			// A null definition hides the title, icon, flag and frame and returns before any text
			// or sprite is set; the premium frame shows only for ids containing "prem".
			var isValid = def != null;

			_titleText.enabled = isValid;

			_submarineIcon.enabled = isValid;
			_flagIcon.enabled = isValid;

			_frameImage.enabled = isValid && def.Id.Contains("prem");

			if (!isValid) return;

			_titleText.text = _localization.Get("Ships/" + def.Id);
			_submarineIcon.sprite = _spritesDatabase.GetSprite(def.Icon + "_full");
			_flagIcon.sprite = _spritesDatabase.GetSprite(def.Country);
			_overlayImage.color = UiSubmarineRenderData.GetFactionColour(def.Faction);
		}
	}
}
