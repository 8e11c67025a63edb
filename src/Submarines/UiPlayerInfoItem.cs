/*
 * Shows a player's name, avatar and level (through the rank item), title and medals. The profile
 * and no-argument SetData overloads forward to the full overload. The no-argument one reads the
 * local player's name, avatar, level and title from the modules. Init makes injection run once, so
 * SetData works even before Awake. The item listens for the local player's name changes between
 * Awake and OnDestroy, so a rename overwrites whatever name is shown.
 */
using System;
using System.Collections.Generic;
using ClientSharedLogic.DataSharedTypes;
using JetBrains.Annotations;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogic.Modules.Players;
using ServerShared.PlayerProfile;
using TMPro;
using UnityDI;
using UnityEngine;
using UnityEngine.UI;

namespace Submarines
{
	public partial class UiPlayerInfoItem:MonoBehaviour
	{
		[Dependency]
		private PlayerIdentity _playerIdentityModule;
		[Dependency]
		private ExperienceModule _experienceModule;
		[Dependency]
		private PlayerTitlesModule _playerTitlesModule;
		[Dependency]
		private DraviBex.Localization.ILocalization _localization;
		[Dependency]
		private Definitions _definitions;
		[Dependency]
		private DraviBex.UI.SpritesDatabase _spritesDatabase;
		[SerializeField]
		private UiRankPlayerStatItem _rank;
		[SerializeField]
		private TextMeshProUGUI _playerTitle;
		[SerializeField]
		private TextMeshProUGUI _namePlayer;
		[SerializeField]
		private List<Image> _medals = new List<Image>();
		/// <summary>
		/// Guards Init so BuildUp runs once, whichever of Awake or SetData comes first.
		/// </summary>
		private bool initialized;

		private void Awake()
		{
			Init();
			_playerIdentityModule.OnPlayerNameChanged.Subscribe(SetPlayerName);
		}

		private void Init()
		{
			if (initialized)
			{
				return;
			}
			ContainerHolder.Container.BuildUp(this);
			initialized = true;
		}

		private void OnDestroy()
		{
			ContainerHolder.Container.BuildUp(this);
			_playerIdentityModule.OnPlayerNameChanged.Unsubscribe(SetPlayerName);
		}
		
		public void SetData(string name, int rank, bool isPlayer = true, bool isSimpleRank = false)
		{
			SetPlayerName(name);
			// Levels below 1 are raised to 1, so 0 or negative shows as 1. The empty avatar makes
			// the rank item use its default sprite.
			_rank.SetData("", Math.Max(1, rank), isPlayer, isSimpleRank);
			// This overload clears the title text but leaves the title object's active state
			// unchanged.
			SetText(_playerTitle, "");
			// An empty array hides every medal slot.
			DrawMedals(new Achievement[0]);
		}

		public void SetData(SubmarinesPlayerProfile profile, bool isPlayer = true, bool isSimpleRank = false)
		{
			if (profile == null)
			{
				Debug.LogError("ERROR! UiPlayerInfoPanel : SetData - profile is null!");
				return;
			}
			// A profile without a title passes null, which hides the title below.
			SetData(profile.Nick, profile.Avatar, profile.Level, profile.Title?.DefId, profile.Achievements, isPlayer, isSimpleRank);
		}

		public void SetData([CanBeNull]bool isSimpleRank=false) {
			Init();
			SetData(_playerIdentityModule.PlayerName,
				_playerIdentityModule.Avatar?.Id,
				_experienceModule.Level,
				_playerTitlesModule.Title?.Id,
				new List<Achievement>(0),
				isSimpleRank:isSimpleRank);
		}
		
		/// <summary>
		/// profileAchievements must not be null, since ToArray is called on it unconditionally.
		/// </summary>
		public void SetData(string profileName, string avatar, int profileLevel, [CanBeNull]string profileTitle, List<Achievement> profileAchievements, bool isPlayer = true, bool isSimpleRank = false)
		{
			Init();
			SetPlayerName(profileName);
			_rank.SetData(avatar, Math.Max(1, profileLevel), isPlayer, isSimpleRank);

			// A null or empty title hides the title object; otherwise its text is set and it is
			// shown.
			var hasTitle = profileTitle != null && profileTitle.Length > 0;
			if (hasTitle)
			{
				var title = _localization.Get(profileTitle);
				SetText(_playerTitle, title);
			}
			_playerTitle.gameObject.SetActiveFast(hasTitle);

			DrawMedals(profileAchievements.ToArray());
		}

		private void SetPlayerName(string name)
		{
			SetText(_namePlayer, name);
		}

		/// <summary>
		/// For each medal slot i, finds the first achievement whose SlotId equals i. It shows that
		/// achievement's sprite with "medal_" replaced by "tape_" and hides the slot if none
		/// matches. With three slots and achievements in slots 0 and 2, slot 1 is hidden. An
		/// achievement whose SlotId is outside the slot range is never drawn.
		/// </summary>
		private void DrawMedals(Achievement[] achievements)
		{
			for (int i = 0; i < _medals.Count; i++)
			{
				var found = false;
				for (int j = 0; j < achievements.Length; j++)
				{
					if (i == achievements[j].SlotId)
					{
						var def = _definitions.AchievementDefDict[achievements[j].DefId];
						var sprite = _spritesDatabase.GetSprite(def.Sprite.Replace("medal_","tape_"));
						_medals[achievements[j].SlotId].sprite = sprite;
						found = true;
						break;
					}
				}
				_medals[i].gameObject.SetActiveFast(found);
			}
		}

		public void SetColorAndFont(bool isPlayer, Color color) => SetTextFontAndColor(_namePlayer, isPlayer, color);

		protected void SetTextFontAndColor(TextMeshProUGUI text, bool isPlayer, Color color)
		{
			if (text != null)
			{
				// The player's own row is bold; others are normal weight.
				text.fontStyle = isPlayer ? FontStyles.Bold : FontStyles.Normal;
				text.color = color;
			}
		}

		protected void SetText(TextMeshProUGUI text, string data)
		{
			if (text != null)
			{
				text.text = data;
			}
		}
	}
}
