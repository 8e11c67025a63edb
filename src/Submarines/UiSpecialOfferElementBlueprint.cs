using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSpecialOfferElementBlueprint : UiSpecialOfferElementBase
    {
        [SerializeField]
        private UiBlueprintsItem _blueprintItem;

        protected override void OnEnable()
        {
            base.OnEnable();

            // OnEnable also runs before SetView, when no offer is set yet, so the timer starts
            // only after an offer exists.
            if (!string.IsNullOrEmpty(_offer.OfferId) && gameObject.activeInHierarchy)
            {
                SetTimeInOffer(_offer);
            }
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            // Stops the countdown, which OnEnable restarts when the element is shown again.
            StopAllCoroutines();
        }

        public override void SetView(SpecialOfferState offer)
        {
            base.SetView(offer);
            // Injected again after the base call so this subclass's own fields are filled.
            ContainerHolder.Container.BuildUp(this);

            _blueprintItem.SetTierBlueprint(_offersModule.GetBlueprintsTierOnOffer(offer));
            // The count is read from the offer items with the key "bp".
            _blueprintItem.SetBlueprintText(_offersModule.GetCountItemOnOffer(offer, "bp"));

            SetTimeInOffer(_offer);
        }
    }
}
