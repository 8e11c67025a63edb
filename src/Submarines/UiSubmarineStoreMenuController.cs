/*
 * Builds a tiered store grid of submarine tiles for one faction at a time and draws unlock links
 * between them. Init creates one tier group per tier index, each pre-filled with pooled tiles,
 * then selects the active submarine's faction. SelectFraction returns the current tiles to the
 * pool, lays out the chosen faction's definitions by tier and starts UpdateLockers. UpdateLockers
 * waits a frame for layout, then draws one link image per locker definition from the unlocking
 * boat's tile to the locked one. A click on a tile opens the buy panel with that tile's state and
 * the slot index stored by SetSlotIndex.
 */
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using S;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiSubmarineStoreMenuController : UiMenuBaseController
    {
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [Dependency]
        private SubmarinesModule _submarinesModule;
        [Dependency]
        private LockerModule _lockerModule;
        [Dependency]
        private SubmarineCustomizationBehaviour _customizationBehaviour;
        [SerializeField]
        private UiTierGroupItem _tierPrefab;
        [SerializeField]
        private Transform _content;
        [SerializeField]
        private UiFractionItem _fractionItem;
        [SerializeField]
        private UiFractionPanel _fractionPanel;
        [SerializeField]
        private UiSubmarineItem _submarineItem;
        [SerializeField]
        private GameObject _submarineItemEmpty;
        [SerializeField]
        private Image _linkHorizontal;
        [SerializeField]
        private Image _linkVertical;
        [SerializeField]
        private Image _linkDiagonal;
        [SerializeField]
        private Sprite _linkActive;
        [SerializeField]
        private Sprite _linkInactive;
        /// <summary>
        /// Hidden tiles waiting for reuse; SelectFraction draws from it and ClearContent returns
        /// tiles to it.
        /// </summary>
        private Queue<UiSubmarineItem> _pool = new Queue<UiSubmarineItem>();
        private List<UiTierGroupItem> _tierContentList = new List<UiTierGroupItem>();
        /// <summary>
        /// Tiles shown for the current faction, keyed by definition id; UpdateLockers looks up link
        /// endpoints here, so a locker pointing at a boat outside the faction has no entry.
        /// </summary>
        private Dictionary<string, UiSubmarineItem> _activeItems = new Dictionary<string, UiSubmarineItem>();
        /// <summary>
        /// Link images drawn by the last UpdateLockers pass, destroyed at the start of the next
        /// one.
        /// </summary>
        private List<Image> _links = new List<Image>();
        private int _slotIndex;
        public event Action<string> SubmarineShown;

        private void Start()
        {
            ContainerHolder.Container.BuildUp(this);
            Init();
        }

        private void OnDestroy()
        {

        }

        private void Init()
        {
            // Group count is the highest Tier plus one so that tier indices 0..max all exist; for
            // example, tiers up to 5 give 6 groups and 3 pooled tiles each, 18 in all.
            int maxTiers = 0;
            foreach (var item in _definitions.SubmarineDefs)
            {
                maxTiers = Mathf.Max(maxTiers, item.Tier);
            }
            maxTiers = maxTiers + 1;
            int itemsPerTier = 3;

            for (int t = 0; t < maxTiers; t++)
            {
                var tierGroup = Instantiate(_tierPrefab, _content);
                tierGroup.SetTier(t);
                // The fraction selector is moved into tier 1's premium block, which therefore
                // never receives the empty placeholder below.
                if (t == 1)
                {
                    _fractionItem.transform.SetParent(tierGroup.PremiumBlock);
                    tierGroup.OffBkg();
                }
                for (int i = 0; i < itemsPerTier; i++)
                {
                    var item = Instantiate(_submarineItem, tierGroup.transform);
                    item.gameObject.SetActive(false);
                    _pool.Enqueue(item);
                }
                _tierContentList.Add(tierGroup);
                tierGroup.gameObject.SetActive(false);
            }

            foreach (var item in _tierContentList)
            {
                if (item.PremiumBlock.transform.childCount == 0)
                    Instantiate(_submarineItemEmpty, item.PremiumBlock.transform);
            }

            // The scene templates are hidden so only the instantiated copies are visible.
            _tierPrefab.gameObject.SetActive(false);
            _submarineItem.gameObject.SetActive(false);
            _submarineItemEmpty.gameObject.SetActive(false);

            _fractionPanel.OnSelectFractionCallback = SelectFraction;
            // The first selection shows the faction of the currently active submarine, looked up
            // through its definition.
            _fractionPanel.OnSelectFraction(_definitions.SubmarineDefDict[_submarinesModule.GetActiveSubmarine().ItemId].Faction);
        }

        public void SetSlotIndex(int slotIndex)
        {
            _slotIndex = slotIndex;
        }

        public void SelectFraction(SubmarineFaction fraction)
        {
            ClearContent();

            var list = _definitions.SubmarineDefs.FindAll(s => s.Faction == fraction);
            foreach (var def in list)
            {
                int tier = def.Tier;
                // Ids containing "t0" are placed one tier lower: a Tier 1 boat with "t0" in its id
                // lands in group 0.
                if (def.Id.Contains("t0"))
                    tier = def.Tier - 1;

                UiTierGroupItem group = _tierContentList[tier];
                if (!group.gameObject.activeInHierarchy)
                    group.gameObject.SetActive(true);

                UiSubmarineItem item = GetItemFromPool();
                item.transform.SetParent(group.transform);
                // Moving it to the first sibling puts each newly placed tile ahead of those
                // already in the group.
                item.transform.SetAsFirstSibling();
                item.SetDef(def);
                item.gameObject.SetActive(true);

                // A repeated id overwrites the earlier entry, and that tile is then not returned
                // to the pool by ClearContent.
                _activeItems[item.Def.Id] = item;
            }

            // The premium block's placeholder children are shown again only when the block holds
            // no active submarine tile, so a placeholder only fills an empty slot.
            foreach (var block in _tierContentList)
            {
                var hasItem = false;
                for (int i = 0; i < block.PremiumBlock.transform.childCount; i++)
                {
                    Transform child = block.PremiumBlock.transform.GetChild(i);

                    if (child.GetComponent<UiSubmarineItem>() && child.gameObject.activeInHierarchy)
                        hasItem = true;
                }

                for (int i = 0; i < block.PremiumBlock.transform.childCount; i++)
                {
                    Transform child = block.PremiumBlock.transform.GetChild(i);

                    if(!hasItem && !child.GetComponent<UiSubmarineItem>())
                    child.gameObject.SetActive(true);
                }
            }

            _fractionItem.SetIconImage(_fractionPanel.SelectedBtn.IconImage.sprite);

            //update lockers
            StartCoroutine(UpdateLockers());
        }

        /// <summary>
        /// getfrom pool, or create new SubmarineItem
        /// </summary>
        /// <returns></returns>
        private UiSubmarineItem GetItemFromPool()
        {
            if (_pool.Count > 0)
                return _pool.Dequeue();

            // A new tile has no parent yet; SelectFraction reparents it into its tier group.
            var item = Instantiate(_submarineItem);
            item.gameObject.SetActive(false);
            return item;
        }

        private void ClearContent()
        {
            foreach (var block in _tierContentList)
            {
                block.gameObject.SetActive(false);
                // Only non-tile children of premium blocks are hidden, which leaves the fraction
                // selector's block contents to the group's own visibility.
                for (int i = 0; i < block.PremiumBlock.transform.childCount; i++)
                {
                    var child = block.PremiumBlock.transform.GetChild(i);

                    if (!child.GetComponent<UiSubmarineItem>())
                        child.gameObject.SetActive(false);
                }
            }

            foreach (KeyValuePair<string, UiSubmarineItem> child in _activeItems)
            {
                child.Value.gameObject.SetActive(false);
                _pool.Enqueue(child.Value);
            }
            _activeItems.Clear();
        }

        public void OnClickSubmarineItem(UiSubmarineItem item)
        {
            var buyPanel = _gui.Show<UiBuySubmarineMenuController>();
            buyPanel.SetSubmarine(item.State, item.Def.Id, _slotIndex, false);
            // The controller is subscribed again on every click, so a purchase closes the store
            // through OnBuySubmarine.
            buyPanel.OnBuySubmarineAction += OnBuySubmarine;
            _customizationBehaviour.LoadSubmarine(item.Def.Id);
            // The locker module is told the boat was viewed, and SubmarineShown listeners get the
            // same id afterwards.
            SharedLogicCommand.LockerModule.OnSubmarineShown(item.Def.Id);

            SubmarineShown?.Invoke(item.Def.Id);
        }

        public void OnBuySubmarine()
        {
            _gui.GoBack();
            _gui.Close(this.gameObject);
        }

        private IEnumerator UpdateLockers()
        {
            //wait resize
            yield return new WaitForEndOfFrame();

            // Previous links are destroyed before drawing so that switching faction never stacks
            // old lines.
            while (_links.Count > 0)
            {
                Destroy(_links[0].gameObject);
                _links.RemoveAt(0);
            }

            foreach (KeyValuePair<string, UiSubmarineItem> item in _activeItems)
            {
                List<LockerDef> list = _definitions.LockerDefs.FindAll(x => x.Tag == item.Value.Def.LockerTagId);
                if (list.Count > 0)
                {
                    foreach (LockerDef locker in list)
                    {
                        // Each locker links the tile of the boat it names (LockDefId) to the tile
                        // whose LockerTagId matches the locker's Tag, so the line runs from the
                        // unlocking boat to the locked one.
                        UiSubmarineItem itemFrom = _activeItems[locker.LockDefId];
                        Image link = DrawLine(itemFrom, item.Value);
                        if (link != null)
                        {
                            link.gameObject.SetActive(true);
                        }
                        // Runs after GetLinkView and overrides its colour: white while the locker
                        // tag is still locked, green once it is open.
                        CheckLockLine(link, locker.Tag);
                        _links.Add(link);
                    }

                }
            }
        }

        private float GetOffsetX(UiSubmarineItem from, Image link)
        {
            // Half the tile width plus half the link width places the link just past the tile's
            // edge, plus a 5 unit gap; for example, a 260 wide tile and 40 wide link give 155.
            return (from.Rect.rect.width + link.GetComponent<RectTransform>().rect.width) / 2f + 5f;
        }

        private float GetOffsetY(UiSubmarineItem from, Image link)
        {
            // Half the tile height plus half the link height; for example, 130 and 30 give 80, and
            // DrawLine then adds 25 more through offsetY.
            return (from.Rect.rect.height + link.GetComponent<RectTransform>().rect.height) / 2f;
        }

        private Image DrawLine(UiSubmarineItem from, UiSubmarineItem to)
        {
            Vector3 dir = to.transform.TransformPoint(to.Rect.rect.position) - from.transform.TransformPoint(from.Rect.rect.position);
            // After normalising, a component reaches 1 or -1 only for a purely horizontal or
            // vertical direction. So (1,0) is right, (0,1) top and (0,-1) bottom. Something like
            // (0.7,0.7) is top-right, and all remaining directions fall through to bottom-right.
            dir = dir.normalized;
            // Subtracting this negative value pushes vertical and diagonal links 25 units further
            // from the source tile.
            var offsetY = -25f;
            Image link = null;
            Vector3 pos = Vector3.zero;
            //right
            if (dir.x >= 1f)
            {
                link = GetLinkView(_linkHorizontal, from, to);
                pos = link.transform.localPosition;
                pos.x += GetOffsetX(from, link);
                link.transform.localPosition = pos;
                return link;
            }
            //top
            if (dir.y >= 1f)
            {
                link = GetLinkView(_linkVertical, from, to);
                pos = link.transform.localPosition;
                pos.y += GetOffsetY(from, link) - offsetY;
                link.transform.localPosition = pos;
                return link;
            }
            //bottom
            if (dir.y <= -1f)
            {
                link = GetLinkView(_linkVertical, from, to);
                // Negative x scale mirrors the vertical link sprite for the downward case.
                link.transform.localScale = new Vector3(-1f, 1f);
                pos = link.transform.localPosition;
                pos.y -= GetOffsetY(from, link) - offsetY;
                link.transform.localPosition = pos;
                return link;
            }
            //top/right
            if (dir.y > 0)
            {
                link = GetLinkView(_linkDiagonal, from, to);
                pos = link.transform.localPosition;
                pos.x += GetOffsetX(from, link);
                pos.y += GetOffsetY(from, link) - offsetY;
                link.transform.localPosition = pos;
                return link;
            }
            //bottom/right
            link = GetLinkView(_linkDiagonal, from, to);
            Quaternion rotation = link.transform.rotation;
            // Negating the quaternion's z component mirrors a pure z rotation to its negative
            // angle, turning the top-right diagonal into a bottom-right one.
            rotation.z = -rotation.z;
            link.transform.rotation = rotation;
            pos = link.transform.localPosition;
            pos.x += GetOffsetX(from, link);
            pos.y -= GetOffsetY(from, link) - offsetY;
            link.transform.localPosition = pos;
            return link;
        }

        private Image GetLinkView(Image linkImage, UiSubmarineItem from, UiSubmarineItem to)
        {
            // The link is parented to the content root and starts at the source tile's position;
            // DrawLine then offsets it toward the target.
            Image link = Instantiate(linkImage, _content);
            link.transform.position = from.transform.position;
            link.color = to.CurrentColor;
            // The inactive sprite is used only when both ends are Locked; any link touching an
            // owned, unlocked, premium or offer boat uses the active sprite.
            link.sprite = (to.State == SubmarineStoreState.Locked && from.State == SubmarineStoreState.Locked) ? _linkInactive : _linkActive;
            return link;
        }

        private void CheckLockLine(Image line, string lockerGroupId)
        {
            bool locked = _lockerModule.IsLocked(lockerGroupId);
            line.color = locked ? Color.white : Color.green;
        }
    }
}
