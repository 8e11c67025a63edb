/*
 * Runs one faction toggle button. Awake takes the Image on the same GameObject as the flag image.
 * SetFraction stores the faction and looks up matching flag and icon sprites in two serialized
 * lists. Setting IsSelected enlarges the button, moves it among its siblings and toggles its
 * shadow.
 */
using DraviBex.SharedLogic.Modules;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiFractionButton : MonoBehaviour
    {
        [SerializeField]
        private Image _iconImage;
        [SerializeField]
        private Image _shadowImage;
        [SerializeField]
        private System.Collections.Generic.List<SubmarineFactionSprites> fractionFlagSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();
        [SerializeField]
        private System.Collections.Generic.List<SubmarineFactionSprites> fractionIconSprites = new System.Collections.Generic.List<SubmarineFactionSprites>();
        /// <summary>
        /// Filled only in Awake, so SetFractionFlag leaves the flag unchanged if SetFraction runs
        /// before Awake.
        /// </summary>
        private Image _flagImage;
        private SubmarineFaction _fraction;
        private bool _isSelected;

        public Image FlagImage { get { return _flagImage; } }
        public Image IconImage { get { return _iconImage; } }

        public SubmarineFaction Fracion { get { return _fraction; } }

        private void Awake()
        {
            _flagImage = GetComponent<Image>();
        }

        public void SetFraction(SubmarineFaction fraction, Color color)
        {
            _fraction = fraction;
            SetFractionFlag(fraction);
            SetFractionIcon(fraction);
        }

        public bool IsSelected {
            get { return _isSelected; }
            set {
                _isSelected = value;
                SetActiveView(_isSelected);
            }
        }
        

        void SetFractionFlag(SubmarineFaction fraction)
        {
            if (_flagImage == null) return;
            Sprite flagSprite = null;
            if (fractionFlagSprites.Count > 0)
            {
                // Find returns the first entry with this faction. If the list is empty or nothing
                // matches, flagSprite stays null and the flag image is cleared.
                SubmarineFactionSprites f = fractionFlagSprites.Find((c) => { return c.faction == fraction; });

                if (f != null)
                {
                    flagSprite = f.GetSprite(fraction);
                }
            }

            _flagImage.sprite = flagSprite;
        }

        void SetFractionIcon(SubmarineFaction fraction)
        {
            if (_iconImage == null) return;
            Sprite iconSprite = null;
            if (fractionIconSprites.Count > 0)
            {
                // Works like the flag lookup. A missing or empty match writes a null sprite to the
                // icon image.
                SubmarineFactionSprites f = fractionIconSprites.Find((c) => { return c.faction == fraction; });

                if (f != null)
                {
                    iconSprite = f.GetSprite(fraction);
                }
            }

            _iconImage.sprite = iconSprite;
        }

        void SetActiveView(bool activ)
        {
            // A selected button is scaled to 1.3 on x and y, with z left at 1, so a 100-pixel-wide
            // button shows as 130 pixels.
            float scale = activ ? 1.3f : 1f;
            if (activ)
            {
                // Later siblings draw over earlier ones in Unity UI, so the enlarged selected
                // button is drawn above its neighbours and a deselected one is drawn beneath them.
                transform.SetAsLastSibling();
            }
            else
            {
                transform.SetAsFirstSibling();
            }

            // The shadow shows only while the button is not selected.
            if (_shadowImage != null) _shadowImage.enabled = !activ;

            SetScale(scale);
        }

        void SetColorImage(Image image, Color color)
        {
            if (image != null)
            {
                image.color = color;
            }
        }

        void SetScale(float scale)
        {
            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
