/*
 * Ties a Unity toggle to a screen object and a coloured line. Turning the toggle on raises
 * OnSelected and turning it off raises OnUnselect. Handlers added in Awake then show or hide the
 * screen and tint the line with the select or unselect colour.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiLeaderboardToggle : MonoBehaviour
    {
        [SerializeField]
        private Toggle _toggle;
        [SerializeField]
        private Image _lineImage;
        [SerializeField]
        private GameObject _screen;
        [SerializeField]
        private Color _selectColor;
        [SerializeField]
        private Color _unselectColor;

        public event Action OnSelected;
        public event Action OnUnselect;

        private void Awake()
        {
            _toggle.onValueChanged.AddListener(OnToggle);
            // Because these handlers are subscribed first, both events always have a listener when
            // OnToggle invokes them. Handlers added later by other code run after them.
            OnSelected += () => Selected(true);
            OnUnselect += () => Selected(false);
        }

        private void OnToggle(bool val)
        {
            if (val) OnSelected();
            else OnUnselect();
        }

        /// <summary>
        /// Also callable from outside to recolour the line directly. An unassigned line image is
        /// ignored.
        /// </summary>
        public void SetColorLine(Color color)
        {
            if (_lineImage != null)
            {
                _lineImage.color = color;
            }
        }
        
        private void Selected(bool active)
        {
            if (_screen != null)
            {
                _screen.gameObject.SetActive(active);
            }
            var color = active ? _selectColor : _unselectColor;
            SetColorLine(color);
        }
    }
}
