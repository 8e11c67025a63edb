/*
 * The premium shop screen. Start injects its dependencies and then calls Load, which does nothing
 * here. CreateTab makes one tab button per tab and, for each item, a hidden card from the prefab
 * matched to the tab's type. SelectTab shows only the chosen tab's cards, points _cards at them
 * and then calls TabSelected for subclasses. Clean destroys every button and card and empties the
 * lists, so tabs can be built again. Buying and tab naming are left to overrides such as OnBuyItem
 * and GetTabVisualData.
 */
using System;
using System.Collections.Generic;
using DraviBex.PremiumShop;
using DraviBex.SharedLogic;
using Submarines;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace DraviBex.UI
{
    /// <summary>
    /// The premium shop screen: a button a tab, and a card an item, made from the card prefab of
    /// the tab's type; only the selected tab's cards show.
    /// </summary>
    public class UiPremiumShop : MonoBehaviour
    {
        /// <summary>
        /// Pairs a tab type with the card prefab used for every item of that tab type; CreateTab
        /// matches on TabType.
        /// </summary>
        [Serializable]
        public class TabItemPrefab
        {
            public string TabType;
            public UiPremiumShopItem Prefab;
        }

        [Dependency]
        protected List<PremiumShopItemDef> _shopDefs;
        [Dependency]
        protected Purchaser _purchaser;
        [Dependency]
        protected SpritesDatabase _spritesDatabase;
        [SerializeField]
        private List<TabItemPrefab> _itemPrefabs = new List<TabItemPrefab>();
        [SerializeField]
        private Button _tabButtonPrefab;
        [SerializeField]
        private Transform _tabsContent;
        [SerializeField]
        private Transform _cardsContent;

        protected UiMainScreenController _mainScreenController;
        protected List<Button> _tabButtons = new List<Button>();
        protected List<UiPremiumShopItem> _cards = new List<UiPremiumShopItem>();
        /// <summary>
        /// The cards of each tab, keyed by tab type; SelectTab and Clean reach cards only through
        /// this map.
        /// </summary>
        private readonly Dictionary<string, List<UiPremiumShopItem>> _tabCards = new Dictionary<string, List<UiPremiumShopItem>>();

        protected virtual void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            Load();
        }

        protected virtual void Load()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        public virtual void SelectTab(string tab, bool fromInitialisation = false)
        {
            foreach (var pair in _tabCards)
            {
                foreach (var card in pair.Value)
                {
                    // Cards of every other tab are hidden, so selecting an unknown tab hides all
                    // cards and leaves _cards as a new empty list.
                    card.gameObject.SetActive(pair.Key == tab);
                }
            }
            List<UiPremiumShopItem> cards;
            // _cards refers to the map's own list for the tab, not a copy.
            _cards = _tabCards.TryGetValue(tab, out cards) ? cards : new List<UiPremiumShopItem>();
            TabSelected(tab);
        }

        protected virtual void TabSelected(string tab)
        {
        }

        protected virtual PremiumShopTabVisualData GetTabVisualData(PremiumShopItemDef def)
        {
            // By default both the tab's name and its type are the item's TabId; an item with TabId
            // gems, for example, gives a tab named and typed gems.
            return new PremiumShopTabVisualData { Name = def.TabId, TabType = def.TabId };
        }

        protected virtual void OnBuyItem(PremiumShopItemVisualData item)
        {
        }

        protected void Clean()
        {
            foreach (var button in _tabButtons)
            {
                Destroy(button.gameObject);
            }
            foreach (var cards in _tabCards.Values)
            {
                foreach (var card in cards)
                {
                    Destroy(card.gameObject);
                }
            }
            // Unity destroys the objects at the end of the frame, but the lists are emptied now so
            // no stale buttons or cards are reached again.
            _tabButtons.Clear();
            _tabCards.Clear();
            _cards = new List<UiPremiumShopItem>();
        }

        protected void CreateTab(PremiumShopTabVisualData tab, PremiumShopItemVisualData[] items)
        {
            var button = Instantiate(_tabButtonPrefab, _tabsContent);
            button.name = tab.Name;
            // The lambda captures this tab, so each button selects its own tab type.
            button.onClick.AddListener(() => SelectTab(tab.TabType));
            _tabButtons.Add(button);
            // When no entry matches the tab type, Find returns null and reading Prefab throws, so
            // every tab type needs an entry in _itemPrefabs.
            var prefab = _itemPrefabs.Find(p => p.TabType == tab.TabType).Prefab;
            var cards = new List<UiPremiumShopItem>();
            foreach (var item in items)
            {
                var card = Instantiate(prefab, _cardsContent);
                card.Init(item);
                // Cards stay hidden until SelectTab shows their tab.
                card.gameObject.SetActive(false);
                cards.Add(card);
            }
            _tabCards[tab.TabType] = cards;
        }
    }
}
