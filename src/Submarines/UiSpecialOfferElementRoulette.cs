using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public class UiSpecialOfferElementRoulette : UiSpecialOfferElementBase
    {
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

            SetTimeInOffer(offer);
        }
    }
}
