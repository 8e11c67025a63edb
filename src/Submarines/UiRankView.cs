/*
 * Shows a level number and a rank icon looked up under the name Rank followed by the level, and
 * shows the experience bar only for the player. Unless simple is set, the background and the
 * icon's top offset change depending on whether the level is listed in treanglesRank.
 */
using DraviBex.UI;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiRankView : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _levelText;
        [SerializeField]
        private Image _rankIcon;
        [SerializeField]
        private GameObject _expPBgameObject;
        [SerializeField]
        private Image _bgImage;
        [SerializeField]
        private Sprite _treangleBG;
        [SerializeField]
        private Sprite _defaultBG;
        [SerializeField]
        private System.Collections.Generic.List<int> treanglesRank = new System.Collections.Generic.List<int>();
        private SpritesDatabase _spritesDatabase;

        public void SetRank(int level, bool isPlayer = true, bool simple = false)
        {
            // The sprite database is resolved from the container on every call rather than
            // injected once.
            _spritesDatabase = ContainerHolder.Container.Resolve<SpritesDatabase>();
            _levelText.text = level.ToString();
            _rankIcon.sprite = _spritesDatabase.GetSprite("Rank" + level.ToString());
            if (_expPBgameObject)
                _expPBgameObject.SetActive(isPlayer);
            if (!simple)
            {
                // For example, a level in the list gets the triangle background and offsetMax (0,
                // -25); any other level gets the default background and (0, -35).
                _bgImage.sprite = treanglesRank.Contains(level) ? _treangleBG : _defaultBG;
                var rectOffset = treanglesRank.Contains(level) ? -25 : -35;
                _rankIcon.rectTransform.offsetMax = new Vector2(0f, rectOffset);
            }

        }
    }
}
