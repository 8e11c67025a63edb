/*
 * Fills the post-battle level bar from ExperienceModule: the current and next rank labels, the
 * current progress, and two preview sliders that show progress after adding this battle's
 * experience, one plain and one premium.
 */
using DraviBex.SharedLogic.Modules;
using S;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiBattleLevelProgress : MonoBehaviour
	{
		private ExperienceModule _experienceModule;
		[SerializeField]
		private UiRankView _currentLevelText;
		[SerializeField]
		private UiRankView _nextLevelText;
		[SerializeField]
		private Slider _slider;
		[SerializeField]
		private Slider _simpleRewardExp;
		[SerializeField]
		private Slider _premiumRewardExp;
		[SerializeField]
		private TextMeshProUGUI _expText;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public void SetData(bool hasPremium, BattleResult battleResult)
		{
			_experienceModule = ContainerHolder.Container.Resolve<ExperienceModule>();
			var level = _experienceModule.Level;
			_currentLevelText.SetRank(level, true, false);
			// At the last level the next-rank label is hidden rather than showing a rank beyond
			// it.
			if (_experienceModule.IsMaxLevel(level + 1))
			{
				_nextLevelText.gameObject.SetActiveFast(false);
			}
			else
			{
				_nextLevelText.gameObject.SetActiveFast(true);
				_nextLevelText.SetRank((level + 1), true, false);
			}

			_slider.value = _experienceModule.LevelUpProgress;
			// The plain reward bar is shown only to players without premium.
			_simpleRewardExp.gameObject.SetActive(!hasPremium);
			_simpleRewardExp.value = _experienceModule.LevelUpProgressWithPrize(battleResult.Experience);
			// Without premium, the premium bar previews double the earned experience, so 150
			// earned gives progress computed with 300. With premium, the real 150 is used.
			var exp = hasPremium ? battleResult.Experience : battleResult.Experience * 2;
			_premiumRewardExp.value = _experienceModule.LevelUpProgressWithPrize(exp);
			if (_expText != null)
				_expText.text = string.Format("{0}/{1}", _experienceModule.Exp, _experienceModule.NextLevelExp);
		}
	}
}
