using System;
using System.Collections.Generic;
using DraviBex.ChatCommon;
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// Hosts one special offer at a time, picking the element prefab by offer type and falling back
    /// to the default prefab when no type entry matches.
    /// </summary>
    public class UiSpecialOfferBasePanel : UiMenuBaseController
    {
        [Serializable]
        class SpecialOffersPrefab
        {
            public OfferType type;
            public UiSpecialOfferElementBase offerPrefab;
        }

        [SerializeField] private List<SpecialOffersPrefab> _typePrefab = new List<SpecialOffersPrefab>();
        [InjectComponent] private UiSpecialOfferElementBase _defaultPrefub;
        [InjectComponent] private Transform _offerContainer;

        private SpecialOfferState _offer;
        private SpecialOfferDef _offerDef;

        private OfferType _offerType;

        protected virtual void Awake()
        {
            _buttonShop.onClick.AddListener(OnShowPirateBoxes);
            ContainerHolder.Container.BuildUp(this);
        }

        protected virtual void OnDestroy()
        {
            _buttonShop.onClick.RemoveAllListeners();
        }

        public void OnShowPirateBoxes()
        {
            var premShop = _gui.Show<UiPremiumShopMenu>();
            // The tab is selected a frame later so the shop menu has finished its own setup before
            // the tab switch.
            DraviBex.Utils.CoroutineUtil.WaitForEndFrame(premShop, () => { premShop.SelectTab("Special"); });
        }

        public virtual void SetView(SpecialOfferState offer)
        {
            // Injection runs again here because SetView can be called before Awake has run on this
            // panel.
            ContainerHolder.Container.BuildUp(this);

            _offer = offer;
            _offerDef = _defs.OfferDefDict[offer.OfferId];
            _offerType = _offerDef.OfferType;

            // Any previous element is cleared first; Destroy is deferred to the end of the frame,
            // so old children still exist until then.
            foreach (Transform t in _offerContainer.transform)
            {
                Destroy(t.gameObject);
            }

            var prefab = _defaultPrefub;

            var findPrefab = _typePrefab.Find(x => x.type == _offerType);
            if (findPrefab != null)
            {
                prefab = findPrefab.offerPrefab;
            }

            // The element gets the offer right after it is created, so its own SetView runs after
            // its Awake.
            Instantiate(prefab, _offerContainer.transform).SetView(_offer);
        }
    }
}
