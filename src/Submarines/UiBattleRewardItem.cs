using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    /// <summary>
    /// One reward of the result screen: its title and amounts, and its take button, or for the
    /// premium reward of a player without premium the button that offers premium.
    /// </summary>
    public class UiBattleRewardItem : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _title;
        [SerializeField]
        private TextMeshProUGUI _money;
        [SerializeField]
        private TextMeshProUGUI _points;
        [SerializeField]
        private TextMeshProUGUI _experience;
        [SerializeField]
        private Button _takeButton;
        [SerializeField]
        private Button _buyPremiumButton;
        private BattleRewardItemRenderData _data;

        private void Awake()
        {
            _takeButton.onClick.AddListener(() => _data.OnTake(_data));
            _buyPremiumButton.onClick.AddListener(() => _data.OnBuyPremium());
        }

        public void SetData(BattleRewardItemRenderData data)
        {
            _data = data;
            _title.text = data.Title;
            _money.text = data.RewardMoney;
            _points.text = data.RewardPts;
            _experience.text = data.RewardExp;
            // The reward that the player's premium state pays is the one taken.
            _takeButton.gameObject.SetActive(data.IsPremium == data.HasPremium);
            _buyPremiumButton.gameObject.SetActive(data.IsPremium && !data.HasPremium);
        }
    }
}
