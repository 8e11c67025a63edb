using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public class UiSpecialOfferElementBoatPremium : UiSpecialOfferElementBase
    {
        protected override void OnEnable()
        {
            base.OnEnable();

            // The timer is restarted on each enable because OnDisable stops all coroutines.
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
            // Injection runs before the base SetView, so fields are ready for both.
            ContainerHolder.Container.BuildUp(this);
            base.SetView(offer);

            // Starts the countdown for this offer now that its view is set.
            SetTimeInOffer(_offer);
        }
    }
}
