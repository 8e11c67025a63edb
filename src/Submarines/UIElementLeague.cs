/*
 * Shows one league entry: a caller-supplied label, the league title for a level, the icon of the
 * league definition whose Level matches, and the score as plain digits. The sprite database and
 * definitions that SetLeague uses are injected in Awake.
 */
using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIElementLeague : MonoBehaviour
	{
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[Dependency]
		private DraviBex.SharedLogic.Definitions _definitions;
		[SerializeField]
		private TMPro.TextMeshProUGUI _leagueTypeText;
		[SerializeField]
		private TMPro.TextMeshProUGUI _leagueScoreText;
		[SerializeField]
		private UiLeaderboardNameItem _leagueNameText;
		[SerializeField]
		private UnityEngine.UI.Image _iconImage;

		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public void SetLeague(int leagueLevel, string leagueType, int leagueScore)
		{
			_leagueTypeText.text = leagueType;
			_leagueNameText.SetDataLeagueTitle(leagueLevel);
			_iconImage.sprite = _spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(l => l.Level == leagueLevel).Id);
			_leagueScoreText.text = leagueScore.ToString();
		}
	}
}
