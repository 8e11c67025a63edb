/*
 * Feeds the division, league, global and progression leaderboard screens from a leagues client.
 * SetData stores the player and logs in. Each login answer raises PlayerInfoUpdated, which pushes
 * the player's score and league level to all four screens and requests a client update. The three
 * rank events forward ranking lists to their screens. _pendingOps counts logins not yet answered,
 * and Update and Relogin start a new login only when it is zero.
 */
using System;
using Cysharp.Text;
using I2.Loc;
using MiniJSON;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Defs;
using DraviBex.SharedLogic.Modules;
using DraviBex.SharedLogicClient;
using DraviBex.SharedLogicClient.Connection;
using DraviBex.SharedLogicClient.Models;
using DraviBex.SharedLogicClient.Modules;
using DraviBex.SharedLogicClient.Modules.SquadModule;
using DraviBex.SharedLogicServer;
using S;
using S.Api;
using TMPro;
using UnityDI;
using UnityEngine;

namespace Submarines
{
	public partial class UiLeaderboard : UiMenuBaseController
	{
		[Dependency]
		private DraviBex.Leagues.LeaguesClient _leaguesClient;
		[SerializeField]
		private UiLeaderboardDivisionScreen _divisionTop;
		[SerializeField]
		private UiLeaderboardScreen _leagueTop;
		[SerializeField]
		private UiLeaderboardScreen _globalTop;
		[SerializeField]
		private UILeaguesProgressionScreen _leaguesProgression;
		/// <summary>
		/// Identity last passed to SetData; Update compares it with the client's own to decide on a
		/// new login.
		/// </summary>
		private Guid _playerId;
		private string _playerName;
		private string _facebookId;
		/// <summary>
		/// Count of Login calls still awaiting PlayerInfoUpdated; each Login adds one and the
		/// handler subtracts one.
		/// </summary>
		private int _pendingOps;

		void Start()
		{
			ContainerHolder.Container.BuildUp(this);
			
			// Handlers are added here and removed only in RemoveLeaguesClient, so the path that
			// clears the client also unsubscribes them.
			_leaguesClient.GlobalRanksUpdated += OnGlobalRanksUpdated;
			_leaguesClient.LeagueRanksUpdated += OnLeagueRanksUpdated;
			_leaguesClient.DivisionRanksUpdated += OnDivisionRanksUpdated;
			_leaguesClient.PlayerInfoUpdated += OnPlayerInfoUpdated;
		}

		public void SetData(Guid playerId, string playerName, string facebookId)
		{
			_playerId = playerId;
			_playerName = playerName;
			_facebookId = facebookId;

			// Update drops the client while no player is set; a new login takes it again.
			if (_leaguesClient == null)
			{
				// Running Start again runs BuildUp and adds the four handlers to the client it
				// provides.
				Start();
			}

			// Unlike Relogin and Update, this login is not gated on _pendingOps, so more than one
			// can be outstanding.
			_pendingOps++;
			_leaguesClient.Login(_playerId, _playerName, _facebookId);
		}

		public void Relogin()
		{
			// An empty id means no player has been set, so there is nothing to log in with.
			if (_pendingOps == 0 && _playerId != Guid.Empty)
			{
				_pendingOps++;
				_leaguesClient.Login(_playerId, _playerName, _facebookId);
			}
		}

		public void UpdateData()
		{
			if (_leaguesClient == null)
			{
				return;
			}

			_leaguesClient.Update();
		}

		void OnPlayerInfoUpdated(LeaguePlayerInfo leaguePlayerInfo)
		{
			ContainerHolder.Container.BuildUp(this);
			// Each login answer closes one pending operation; at zero, Update and Relogin may log
			// in again.
			_pendingOps--;
			// Season bounds are set on the division screen before its SetData call.
			_divisionTop.SeasonEnd = _leaguesClient.SeasonEnd;
			_divisionTop.SeasonStart = _leaguesClient.SeasonStart;
			_divisionTop.SetData(_playerName, leaguePlayerInfo.Score, leaguePlayerInfo.LeagueLevel,
				_leaguesClient._topAmountDivision);
			_leagueTop.SetData(_playerName, leaguePlayerInfo.Score, leaguePlayerInfo.LeagueLevel,
				_leaguesClient._topAmountDivision);
			_globalTop.SetData(_playerName, leaguePlayerInfo.Score, leaguePlayerInfo.LeagueLevel,
				_leaguesClient._topAmountGlobal);
			_leaguesProgression.SetData(_playerName, leaguePlayerInfo.Score, leaguePlayerInfo.LeagueLevel,
				_leaguesClient._topAmountGlobal);

			_leaguesClient.Update();
		}

		private void RemoveLeaguesClient()
		{
			_leaguesClient.GlobalRanksUpdated -= OnGlobalRanksUpdated;
			_leaguesClient.LeagueRanksUpdated -= OnLeagueRanksUpdated;
			_leaguesClient.DivisionRanksUpdated -= OnDivisionRanksUpdated;
			_leaguesClient.PlayerInfoUpdated -= OnPlayerInfoUpdated;
			// With the client null, Update and UpdateData return at once.
			_leaguesClient = null;
		}

		void OnDivisionRanksUpdated()
		{
			_divisionTop.UpdateRanks(_leaguesClient.DivisionRanks, _leaguesClient.DivisionRank);
		}

		void OnLeagueRanksUpdated()
		{
			_leagueTop.UpdateRanks(_leaguesClient.LeagueRanks, _leaguesClient.LeagueRank);
		}

		void OnGlobalRanksUpdated()
		{
			_globalTop.UpdateRanks(_leaguesClient.GlobalRanks, _leaguesClient.GlobalRank);
		}

		protected virtual void Update()
		{
			if (_leaguesClient == null)
			{
				return;
			}
			
			if (_playerId == Guid.Empty)
			{
				// Logged out
				if (_pendingOps == 0)
				{
					// Clearing the client stops all later polling, leaderboard updates and Relogin
					// logins until SetData sets a player again.
					RemoveLeaguesClient();
				}
			}
			else if (_leaguesClient.IsInitialized)
			{
				// Check if player id changed
				if (_playerId != _leaguesClient.PlayerId || _facebookId != _leaguesClient.FacebookId ||
				    _playerName != _leaguesClient.PlayerName)
				{
					// Waiting for zero stops a changed identity from starting a second login while
					// one is still unanswered.
					if (_pendingOps == 0)
					{
						_pendingOps++;
						_leaguesClient.Login(_playerId, _playerName, _facebookId);
					}
				}
			}
		}

		void OnDestroy()
		{
			// Guarded because RemoveLeaguesClient dereferences the client.
			if (_leaguesClient != null)
			{
				RemoveLeaguesClient();
			}
		}
	}
}
