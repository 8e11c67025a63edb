/*
 * Keeps a TextMeshPro label in step with the current locale. Awake injects the localization data,
 * subscribes to its locale-change event and renders once. Setting the key or the icon through the
 * properties re-renders the label at once.
 */
using DraviBex;
using TMPro;
using UnityEngine;

namespace Submarines
{
    /// <summary> Localizes a TextMeshProUGUI component by key using the injected localization data </summary>
    public partial class LocalizeTextmeshProUGUI : MonoBehaviour
    {
        [SerializeField]
        private string _key;
        [SerializeField]
        private string _prependSprite;
        [SerializeField]
        private TextMeshProUGUI _text;
        [UnityDI.Dependency]
        private DraviBex.Localization.LocalizationData _localizationData;
        /// <summary>
        /// Reused for every render; it is cleared rather than recreated.
        /// </summary>
        private readonly System.Text.StringBuilder _stringBuilder = new System.Text.StringBuilder();

        /// <summary> Gets or sets the localization key </summary>
        public string Key
        {
            get { return _key; }
            set
            {
                _key = value;
                OnChangeLocale();
            }
        }

        /// <summary> Gets or sets the icon which will be prepended to the localized text in the format "&lt;sprite index={0}&gt; {1}" </summary>
        public string Icon
        {
            get { return _prependSprite; }
            set
            {
                _prependSprite = value;
                OnChangeLocale();
            }
        }

        private void Awake()
        {
            UnityDI.ContainerHolder.Container.BuildUp(this);
            // If no label is assigned in the inspector, the one on the same GameObject is used.
            if(_text == null)
            {
                _text = GetComponent<TextMeshProUGUI>();
            }
            _localizationData.OnChangeLocale += OnChangeLocale;
            OnChangeLocale();
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the event from calling back into a destroyed component, and it
            // is skipped when no localization data was injected.
            if(_localizationData != null)
            {
                _localizationData.OnChangeLocale -= OnChangeLocale;
            }
        }

        private void OnChangeLocale()
        {
            // A missing label or missing data, or an empty key, leaves the current text untouched.
            if(_text == null || _localizationData == null || string.IsNullOrEmpty(_key))
            {
                return;
            }

            _stringBuilder.Length = 0;
            if(!string.IsNullOrEmpty(_prependSprite))
            {
                // For icon "3" and a key that resolves to "Play", the label becomes "<sprite
                // index=3> Play".
                _stringBuilder.ConcatFormat("<sprite index={0}> {1}", _prependSprite, _localizationData.Get(_key));
            }
            else
            {
                _stringBuilder.Append(_localizationData.Get(_key));
            }

            _text.SetText(_stringBuilder);
        }
    }
}
