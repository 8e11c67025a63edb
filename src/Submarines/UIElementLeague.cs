using DraviBex.SharedLogic.Modules;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UIElementLeague : MonoBehaviour
	{
		private void Awake()
		{
			ContainerHolder.Container.BuildUp(this);
		}

		public void SetLeague(int leagueLevel, string leagueType, int leagueScore)
		{
			_leagueTypeText.text = leagueType;
			_leagueNameText.SetDataLeagueTitle(leagueLevel);
			// Assumes a league def exists for every level; Find returns null otherwise and reading
			// Id throws.
			_iconImage.sprite = _spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(l => l.Level == leagueLevel).Id);
			_leagueScoreText.text = leagueScore.ToString();
		}
	}
}
