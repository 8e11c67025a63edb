using System.Collections.Generic;
using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSpecialOfferElementEmblem : UiSpecialOfferElementBase
    {
        [SerializeField]
        private Image _icon;
        [SerializeField]
        private TextMeshProUGUI _countText;
        [SerializeField] private List<SpecialOffersIcon> _typeIcon = new List<SpecialOffersIcon>();

        protected override void OnEnable()
        {
            base.OnEnable();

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

        /// <summary>
        /// The base class's method of the same name is private, so this one does not override it:
        /// the base colors still apply and this only swaps the icon for the type.
        /// </summary>
        private void SetOfferColors(OfferType type)
        {
            var icon = _typeIcon.Find(a => a.type == type);
            if (icon == null)
            {
                return;
            }

            SetImageSprite(_icon, icon.icon);
        }

        public override void SetView(SpecialOfferState offer)
        {
            base.SetView(offer);

            ContainerHolder.Container.BuildUp(this);

            // The count shows how many items with the key "emblem" the offer holds.
            SetText(_countText, _offersModule.GetCountItemOnOffer(offer, "emblem").ToString());
            SetTimeInOffer(_offer);
            SetOfferColors(_offerDef.OfferType);
        }
    }
}
