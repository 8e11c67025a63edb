using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSpecialOfferElementRegular : UiSpecialOfferElementBase
    {
        [SerializeField]
        private TextMeshProUGUI _regularText;
        [SerializeField]
        private Image _regularImage;

        public override void SetView(SpecialOfferState offer)
        {
            ContainerHolder.Container.BuildUp(this);
            base.SetView(offer);

            // Title text and icon are looked up by the offer id plus a fixed suffix.
            SetText(_regularText, _loc.Get(offer.OfferId + "_title"));
            SetImageSprite(_regularImage, _spriteDatabase.GetSprite(offer.OfferId + "_icon"));
        }
    }
}
