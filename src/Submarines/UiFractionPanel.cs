/*
 * Treats the West and East buttons as a single-choice group. Awake injects dependencies and then
 * registers both buttons with their factions. A click routes through OnSelectFraction, which
 * selects only the button whose faction matches, remembers it and reports the faction through the
 * callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DraviBex.SharedLogic.Modules;
using UnityDI;

namespace Submarines
{
    public partial class UiFractionPanel : MonoBehaviour
    {
        [Dependency]
        private DraviBex.SharedLogic.Definitions _definitions;
        [SerializeField]
        private UiFractionButton _fractionButtonWest;
        [SerializeField]
        private UiFractionButton _fractionButtonEast;
        /// <summary>
        /// Keys are the distinct factions found in the submarine definitions, each mapped to white.
        /// </summary>
        private System.Collections.Generic.Dictionary<SubmarineFaction, Color> _fractions = new System.Collections.Generic.Dictionary<SubmarineFaction, Color>();
        private System.Collections.Generic.List<UiFractionButton> _fractionButtons = new System.Collections.Generic.List<UiFractionButton>();
        private UiFractionButton _selectedBtn;

        public UiFractionButton SelectedBtn { get { return _selectedBtn; } }
        public Action<SubmarineFaction> OnSelectFractionCallback { get; set; }

        private void Awake()
        {
            // Must come before Init, because Init reads _definitions, which is filled by this
            // injection.
            ContainerHolder.Container.BuildUp(this);
            Init();
        }

        private void Init()
        {
            // Records every faction that has a boat.
            foreach (SubmarineDef subm in _definitions.SubmarineDefs)
            {
                // Duplicates are skipped, so each faction is stored once however many boats it
                // has.
                if (!_fractions.ContainsKey(subm.Faction))
                {
                    _fractions[subm.Faction] = Color.white;
                }
            }

            _fractionButtonWest.SetFraction(SubmarineFaction.West, Color.blue);
            _fractionButtonEast.SetFraction(SubmarineFaction.East, Color.red);

            _fractionButtons.Add(_fractionButtonWest);
            _fractionButtons.Add(_fractionButtonEast);
        }

        public void OnClickFractionButton(UiFractionButton btn)
        {
            OnSelectFraction(btn.Fracion);
        }

        public void OnSelectFraction(SubmarineFaction fraction)
        {
            foreach (UiFractionButton fracBtn in _fractionButtons)
            {
                // Every registered button is rewritten, so at most one matching button stays
                // selected. If no button matches, all are deselected but _selectedBtn keeps its
                // previous value.
                fracBtn.IsSelected = fracBtn.Fracion == fraction;
                if (fracBtn.IsSelected)
                {
                    _selectedBtn = fracBtn;
                }
            }
            // Fires on every call, including when the faction was already selected.
            if (OnSelectFractionCallback != null)
            {
                OnSelectFractionCallback(fraction);
            }


        }
    }
}
