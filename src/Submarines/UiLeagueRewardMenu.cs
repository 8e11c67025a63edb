/*
 * Shows how the player's league changed at season end. SetDataRewards points the reward preview at
 * the season's chest and then calls SetLeagueProgression. That method fills the old league card
 * with place, score, localized name, rank label and icon. If the league changed, it also fills the
 * new card and shows an up or down arrow.
 */
using ArabicSupport;
using DG.Tweening;
using InspectorGadgets;
using DraviBex;
using DraviBex.CdnModules;
using DraviBex.ServerShared;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using S;
using SimpleJSON;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
    public partial class UiLeagueRewardMenu : MonoBehaviour
    {
        [Dependency]
        private LeaguesModule _leaguesModule;
        [Dependency]
        private DraviBex.Localization.ILocalization _localization;
        [Dependency]
        private DraviBex.UI.SpritesDatabase _spritesDatabase;
        [Dependency]
        private Definitions _definitions;
        [SerializeField]
        private UiLeagueRewardItem _oldLeague;
        [SerializeField]
        private UiLeagueRewardItem _newLeague;
        [SerializeField]
        private Image _upImage;
        [SerializeField]
        private Image _downImage;
        [SerializeField]
        private UiLeaderboardRewardItem _rewardItemPrefab;

        private void Awake()
        {
            // Dependencies are injected in Awake, before SetDataRewards can use the modules and
            // databases.
            ContainerHolder.Container.BuildUp(this);
            Init();
        }

        private void Init()
        {
        }

        private void SetLeagueProgression(SeasonEndInfo seasonEnd)
        {
            _oldLeague.SetPlayerPlace(seasonEnd.LeaguePlace, seasonEnd.Score);
            var oldLevel = seasonEnd.LeagueLevel;
            var oldLeagueName = _leaguesModule.GetLeagueName(oldLevel);
            // The rank key is "leagueLevel_" plus the level mod 5 plus 1. For example, level 7
            // gives 7 % 5 + 1 = 3, that is "leagueLevel_3", so the labels cycle through five keys.
            _oldLeague.SetLeagueName(_localization.Get(oldLeagueName), _localization.Get("leagueLevel_" + (oldLevel % 5 + 1)));
            // Find returns null when no league definition has this level, and reading Id then
            // throws.
            _oldLeague.SetLeagueIcon(_spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(a => a.Level == oldLevel).Id));

            // True for any nonzero LeagueChange.
            var moveLeague = seasonEnd.LeagueChange > 0 || seasonEnd.LeagueChange < 0;
            _newLeague.gameObject.SetActive(moveLeague);
            // Both arrows are turned off first, so only the one matching this result ends up
            // visible.
            _upImage.gameObject.SetActive(false);
            _downImage.gameObject.SetActive(false);

            if (moveLeague)
            {
                // For example, old level 4 with a change of -1 gives new level 3.
                var newLevel = oldLevel + seasonEnd.LeagueChange;
                var newLeagueName = _leaguesModule.GetLeagueName(newLevel);
                _newLeague.SetLeagueName(_localization.Get(newLeagueName), _localization.Get("leagueLevel_" + (newLevel % 5 + 1)));
                _newLeague.SetLeagueIcon(_spritesDatabase.GetSprite(_definitions.LeagueDefs.Find(a => a.Level == newLevel).Id));

                if (seasonEnd.LeagueChange > 0)
                {
                    // On promotion the new card becomes the first sibling; on demotion it becomes
                    // the last.
                    _newLeague.transform.SetAsFirstSibling();
                    _upImage.gameObject.SetActive(true);
                }
                else
                {
                    _newLeague.transform.SetAsLastSibling();
                    _downImage.gameObject.SetActive(true);
                }
            }
        }

        public void SetDataRewards(SeasonEndInfo seasonEnd)
        {
            if (_rewardItemPrefab != null)
            {
                // The preview item is given the chest id from the season's reward definition.
                _rewardItemPrefab.SetViewReward(_leaguesModule.GetRewardDef(seasonEnd).ChestId);
            }
            SetLeagueProgression(seasonEnd);
        }
    }
}
