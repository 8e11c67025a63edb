/*
 * Base row for one player's battle statistics. Init fills in the player identity and the submarine
 * once each, and updates kills, assists and deaths on every call. The identity comes from the
 * profile client when a player id is known, and otherwise from the name and rank in the scores.
 * Background alpha, bold text and gray color mark the local player and players who left, and
 * subclasses can override those steps. PlayerShadow is the transform that the team and full-stats
 * menus show and move into their row container.
 */
using System;
using DraviBex.SharedLogic.Modules;
using S;
using UnityDI;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DraviBex.SharedLogicBase;

namespace Submarines
{
	public partial class UiPlayerBaseStatItem : MonoBehaviour
	{
		[Dependency]
		private SubmarinesPlayerProfileClient _playerProfileClient;
		[Dependency]
		private DraviBex.SharedLogic.Definitions definitions;
		/// <summary>
		/// Set once the identity part of Init has run; only rows with a rank above 0 reach that
		/// point.
		/// </summary>
		private bool _initialized;
		/// <summary>
		/// Stays false until a submarine level above 0 arrives, so the submarine view is refreshed
		/// on every Init before then.
		/// </summary>
		private bool _subInitialized;
		protected int id;
		[SerializeField]
		protected UiPlayerInfoItem _playerInfo;
		[SerializeField]
		protected UiSubmarineItemView _subView;
		[SerializeField]
		protected TextMeshProUGUI _killsText;
		[SerializeField]
		protected TextMeshProUGUI _assistsText;
		[SerializeField]
		protected TextMeshProUGUI _deathsText;
		[SerializeField]
		protected float _activAlpha = 1f;
		[SerializeField]
		protected float _inactivAlpha = 0.5f;
		[SerializeField]
		protected float _playerAlpha = 1f;
		[SerializeField]
		protected Image _panelBkg;
		[SerializeField]
		protected Image _rankBkg;
		public Transform PlayerShadow;

		public bool Initialized => _initialized;

		/// <summary>
		/// Profile callback; a failed request leaves the info view unchanged.
		/// </summary>
		private void SetData(bool success, SubmarinesPlayerProfile profile)
		{
			if (_playerInfo == null)
				return;
			if (!success)
				return;
			_playerInfo.SetData(profile, true, false);
		}

		public virtual void Init(PlayerScores stat, RoundType roundType)
		{
			if (!_initialized && stat.rank > 0)
			{
				id = stat.id;
				// Dependencies are injected only on this first pass.
				ContainerHolder.Container.BuildUp(this);
				if (stat.playerId != Guid.Empty)
					_playerProfileClient.Get(stat.playerId, SetData);
				else if (stat.isLocalPlayer)
					_playerProfileClient.Get(ContainerHolder.Container.Resolve<ISharedLogic>().PlayerId, SetData);
				else
					_playerInfo.SetData(stat.name, stat.rank, true, false);

				if (stat.isLocalPlayer)
					SetPlayerView(stat.isLocalPlayer);
				// Local players get _playerAlpha and others get the inactive alpha. Callers may
				// call SetBkgColor again to stripe the rows.
				SetBkgColor(stat.isLocalPlayer, stat.isLocalPlayer);
				_initialized = true;
			}

			if (!_subInitialized)
			{
				if (stat.submarineLevel > 0)
				{
					_subInitialized = true;
				}

				if (!string.IsNullOrEmpty(stat.submarineId))
				{
					var subDef = definitions.SubmarineDefDict[stat.submarineId];
					_subView.SetData(subDef, stat.submarineLevel);
				}
			}

			SetText(_killsText, stat.kills.ToString());
			SetText(_assistsText, stat.assists.ToString());
			SetText(_deathsText, stat.deaths.ToString());
			SetLeftPlayer(stat.leftGame, stat.isLocalPlayer);
		}

		/// <summary>
		/// With the default values, light gives 1 and not light gives 0.5, while isPlayer overrides
		/// both with _playerAlpha.
		/// </summary>
		public virtual void SetBkgColor(bool light, bool isPlayer = false)
		{
			var alpha = light ? _activAlpha : _inactivAlpha;
			var playerAlpha = isPlayer ? _playerAlpha : alpha;
			SetAlfaForImage(_panelBkg, playerAlpha);
			SetAlfaForImage(_rankBkg, playerAlpha);
		}

		protected void SetAlfaForImage(Image image, float alfa)
		{
			if (image != null)
				image.color = new Color(image.color.r, image.color.g, image.color.b, alfa);
		}

		protected void SetText(TextMeshProUGUI text, string data)
		{
			if (text != null)
				text.text = data;
		}

		protected void SetTextFontAndColor(TextMeshProUGUI text, bool isPlayer, Color color)
		{
			if (text != null)
			{
				text.fontStyle = isPlayer ? FontStyles.Bold : FontStyles.Normal;
				text.color = color;
			}
		}

		protected virtual void SetPlayerView(bool isPlayer)
		{
			var color = Color.white;
			SetTextFontAndColor(_killsText, isPlayer, color);
			SetTextFontAndColor(_assistsText, isPlayer, color);
			SetTextFontAndColor(_deathsText, isPlayer, color);
			_playerInfo.SetColorAndFont(isPlayer, color);
			_subView.SetColorAndFont(false, color);
		}

		protected virtual void SetColorImage(Image image, Color color)
		{
			if (image == null)
				return;
			image.color = color;
		}

		protected virtual void SetLeftPlayer(bool isLeft, bool isPlayer)
		{
			// The local player stays white even after leaving, while other players who left turn
			// gray.
			var color = isPlayer ? Color.white : (isLeft ? Color.gray : Color.white);
			SetTextFontAndColor(_killsText, isPlayer, color);
			SetTextFontAndColor(_assistsText, isPlayer, color);
			SetTextFontAndColor(_deathsText, isPlayer, color);
			_playerInfo.SetColorAndFont(isPlayer, color);
		}
	}
}
