using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSpecialOfferElementBoatRegular : UiSpecialOfferElementBase
    {
        [SerializeField]
        private Image _flag;

        protected override void OnEnable()
        {
            base.OnEnable();

            // Restarts the countdown stopped in OnDisable, once an offer has been set.
            if (!string.IsNullOrEmpty(_offer.OfferId) && gameObject.activeInHierarchy)
            {
                SetTimeInOffer(_offer);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            StopAllCoroutines();
        }

        public override void SetView(SpecialOfferState offer)
        {
            ContainerHolder.Container.BuildUp(this);
            base.SetView(offer);

            SetTimeInOffer(_offer);

            // The flag is set only when the offer names a boat, and that name must be a key in the
            // submarine defs.
            var name = _offersModule.GetBoatNameOnOffer(offer.OfferId);

            if (!string.IsNullOrEmpty(name))
            {
                var boat = _defs.SubmarineDefDict[name];
                SetImageSprite(_flag, _spriteDatabase.GetSprite(boat.Country));
            }
        }
    }
}
