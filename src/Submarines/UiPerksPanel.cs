/*
 * Shows the active submarine's perks using a pool of perk items and a row of level slots. InitPool
 * creates one item and one slot per perk trigger definition, and labels each slot with that
 * trigger's submarine level. UpdatePerks returns all shown items to the pool and reactivates one
 * item per perk name on the active submarine. It then highlights the slot right after the last
 * owned perk and hides the slots of owned perks. The pool grows on demand when a submarine has
 * more perks than there are items.
 */
using System.Collections.Generic;
using S;
using UnityEngine;
using DraviBex.SharedLogic.Modules;

namespace Submarines
{
    public partial class UiPerksPanel : MonoBehaviour
    {
        [UnityDI.Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [UnityDI.Dependency]
        private SubmarinesModule _submarinesModule;
        [SerializeField]
        private UiPerkItem _perkItemPrefab;
        [SerializeField]
        private UiPerkSlot _perkSlotPrefab;
        [SerializeField]
        private Transform _content;
        [SerializeField]
        private Transform _contentSlots;
        [SerializeField]
        private ShaderValueInterpolator _interpolator;
        private List<UiPerkItem> _pool = new List<UiPerkItem>();
        private List<UiPerkItem> _perks = new List<UiPerkItem>();
        private List<UiPerkSlot> _poolSlot = new List<UiPerkSlot>();
        private int maxCountPerk;

        void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            InitPool();
        }

        void InitPool()
        {
            List<PerkTriggerDef> triggerDefs = _definitions.PerkTriggerDefs;
            // Also the upper bound used when indexing slots in ClearPerks and UpdatePerks.
            maxCountPerk = triggerDefs.Count;

            foreach(PerkTriggerDef perk in triggerDefs )
            {
                CreatePerkItem();
                CreatePerkSlot(perk.SubmarineLevel);
            }
            // The prefabs are hidden after cloning so that only the clones stay visible.
            _perkItemPrefab.gameObject.SetActive(false);
            _perkSlotPrefab.gameObject.SetActive(false);
        }

        UiPerkItem GetPerkFromPool()
        {
            if (_pool.Count > 0)
            {
                // The item stays in the pool here; UpdatePerks removes it right after, so the next
                // call returns a different item.
                return _pool[0];
            }

            return CreatePerkItem();
        }

        UiPerkItem CreatePerkItem()
        {
            UiPerkItem perk = Instantiate<UiPerkItem>(_perkItemPrefab, _content);
            perk.gameObject.SetActive(false);
            // New items go straight into the pool, hidden, until UpdatePerks claims them.
            _pool.Add(perk);

            return perk;
        }

        UiPerkSlot CreatePerkSlot(int lvl)
        {
            UiPerkSlot nextPerkSlot = Instantiate<UiPerkSlot>(_perkSlotPrefab, _contentSlots);
            nextPerkSlot.SetView(false);
            nextPerkSlot.SetLevelValueText(lvl);

            _poolSlot.Add(nextPerkSlot);
            return nextPerkSlot;
        }

        // Перезапись перков
        void ClearPerks()
        {
            foreach (UiPerkItem perk in _perks)
            {
                perk.gameObject.SetActive(false);
                _pool.Add(perk);
            }
            _perks.Clear();

            foreach (UiPerkSlot perkSlot in _poolSlot)
            {
                perkSlot.SetView(false);
            }

            // _perks was just cleared, so this marks slot 0 active whenever at least one trigger
            // definition exists.
            if(_perks.Count < maxCountPerk)
            {
                _poolSlot[_perks.Count].SetView(true);
            }
        }

        // Обновить инфку о перках
        public void UpdatePerks()
        {
            ClearPerks();

            SubmarineItem submarine = _submarinesModule.GetActiveSubmarine();

            if (submarine.Perks == null)
            {
                return;
            }
            foreach (string perkName in submarine.Perks)
            {
                UiPerkItem nextPerk = GetPerkFromPool();

                _perks.Add(nextPerk);
                // Removing the item makes the next GetPerkFromPool return a different one.
                _pool.Remove(nextPerk);

                nextPerk.gameObject.SetActive(true);
                nextPerk.SetData(_definitions.PerkDefShortDict[perkName]);
            }

            if (_perks.Count < maxCountPerk)
            {
                // With 2 perks and 4 triggers, slot index 2, the third slot, is shown as the next
                // one to earn.
                _poolSlot[_perks.Count].SetView(true);
            }

            if (_perks.Count > 0)
            {
                for (int i=0; i< _perks.Count; ++i)
                {
                    // Slots of owned perks are hidden entirely, undoing the re-enable that SetView
                    // performed in ClearPerks.
                    _poolSlot[i].SetUseView(false);
                }
            }

            Anim();
        }
        protected void Anim()
        {
            // The animation runs only while the interpolator's own object is active.
            if (_interpolator != null && _interpolator.gameObject.activeSelf)
            {
                _interpolator.DoAnimations();
            }
        }
    }
}
