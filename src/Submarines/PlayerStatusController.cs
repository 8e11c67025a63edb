/*
 * Tracks timed status effects on one player in three arrays indexed by the StatusType byte value:
 * remaining duration, time since the last start, and an effect value. TryApplyStatus rolls against
 * the hit chance and a resistance-scaled minimum, then SetStatusActive restarts the timer and runs
 * start effects only if the status was inactive. Update counts active timers down, deals fire
 * damage at most once per second and runs end effects at expiry. OnPhotonSerializeView streams
 * durations and lifetimes so remote copies can toggle health bar icons. SetPlayerController must
 * run first.
 */
using System;
using UnityEngine;

namespace Submarines
{
	public partial class PlayerStatusController
	{
		/// <summary>
		/// Fetched lazily from the ship by the HealthBar property.
		/// </summary>
		private HealthBar _healthBar;

		/// <summary>
		/// Values double as array indices. Random is only an input to TryApplyStatus; its slot
		/// stays at zero, so Update skips it.
		/// </summary>
		public enum StatusType : byte
		{
			Depressurization,
			Fire,
			TurbineMalfunction,
			Invulnerability,
            Random,
		}

		public bool HasStatus { get; private set; }

		private PlayerController _playerController;

		private PlayerController _statusSourcePlayerController;

		/// <summary>
		/// Counts every enum name, Random included, so each array has one slot per StatusType
		/// value.
		/// </summary>
		private int _statusTypeCount;

		/// <summary>
		/// Remaining seconds per status; a value above zero means the status is active.
		/// </summary>
		private float[] _statusDurations;

		private float[] _statusLifetime;

		/// <summary>
		/// Depressurization stores the aiming speed scale; Fire stores the fraction of current
		/// health lost per tick.
		/// </summary>
		private float[] _statusValues;

		private float _lastFireUpdate;

		public PlayerStatusController()
		{
			_statusTypeCount = Enum.GetNames(typeof(StatusType)).Length;
			_statusDurations = new float[_statusTypeCount];
			_statusLifetime = new float[_statusTypeCount];
			_statusValues = new float[_statusTypeCount];
		}

		public void SetPlayerController(PlayerController playerController)
		{
			_playerController = playerController;
		}

        public HealthBar HealthBar
        {
            get
            {
                // A null result is not remembered, so the lookup is retried on every access until
                // the ship and component exist.
                if (_healthBar == null && _playerController != null && _playerController.Ship != null)
                {
                    _healthBar = _playerController.Ship.GetComponent<HealthBar>();
                }
                return _healthBar;
            }
        }

        public void TryApplyStatus(string statusId, float duration, float chance, float statusValue, PlayerController damager)
		{
			if (_playerController.IsInvulnerable || _playerController.IsDead())
			{
				return;
			}
			// Recorded before the roll, so the last damager is kept even when no status is
			// applied, and fire damage is credited to it.
			_statusSourcePlayerController = damager;
			// Enum.Parse throws for names that do not match a StatusType exactly.
			StatusType statusType = (StatusType)Enum.Parse(typeof(StatusType), statusId);
            if (statusType == StatusType.Random)
            {
                // The integer Range excludes 3, so Random becomes one of the three harmful
                // statuses with equal odds, never Invulnerability.
                switch (UnityEngine.Random.Range(0, 3))
                {
                    case 0:
                        statusType = StatusType.Depressurization;
                        break;
                    case 1:
                        statusType = StatusType.Fire;
                        break;
                    case 2:
                        statusType = StatusType.TurbineMalfunction;
                        break;
                }
            }
			float resistance = 1f;
			switch (statusType)
			{
			case StatusType.Depressurization:
				resistance = _playerController.Ship.Stats.DepressurizationResistance;
				break;
			case StatusType.Fire:
				resistance = _playerController.Ship.Stats.FireResistance;
				break;
			case StatusType.TurbineMalfunction:
				resistance = _playerController.Ship.Stats.TurbineMalfunctionResistance;
				break;
			case StatusType.Invulnerability:
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
			// Both tests must pass. Example: chance 0.3, MinStatusChance 0.5 and resistance 0.8
			// give a minimum of 0.4, so rnd must reach 0.7, which is about a 30% chance; with
			// chance 0.8 the minimum of 0.4 dominates instead.
			float rnd = UnityEngine.Random.Range(0f, 1f);
			float minStatusChance = _playerController.Ship.ShipDef.MinStatusChance;
			minStatusChance *= resistance;
			if (rnd >= 1f - chance && rnd >= minStatusChance)
			{
				if (_statusSourcePlayerController.IsGlobalPlayer())
				{
					_statusSourcePlayerController.IncrementStatusQuest(statusType, true);
				}
				SetStatusActive(statusType, duration, statusValue);
			}
		}

		public void SetInvulStatus(float duaration)
		{
			SetStatusActive(StatusType.Invulnerability, duaration, 1f);
		}

		private void SetStatusActive(StatusType statusType, float duration, float statusValue)
		{
			// Reapplying replaces the remaining time and resets lifetime rather than stacking.
			// Start effects run only if the status was inactive, so a reapplied Depressurization
			// sets its new aiming scale here.
			float previousDuration = _statusDurations[(byte)statusType];
			_statusDurations[(byte)statusType] = duration;
			_statusLifetime[(byte)statusType] = 0f;
			_statusValues[(byte)statusType] = statusValue;
			if (previousDuration <= 0f)
			{
				OnStatusStart(statusType);
			}
			else if (statusType == StatusType.Depressurization)
			{
				_playerController.AimingSpeedScale = statusValue;
			}
		}

		public bool IsStatusLifetimeMoreThan(StatusType statusType, float time)
		{
			return _statusLifetime[(byte)statusType] > time;
		}

		private void OnStatusStart(StatusType statusType)
		{
			switch (statusType)
			{
			case StatusType.Depressurization:
				_playerController.AimingSpeedScale = _statusValues[(byte)statusType];
				break;
			case StatusType.Fire:
				_lastFireUpdate = Time.time;
				break;
			case StatusType.TurbineMalfunction:
				_playerController.Movement.SetActive(false);
				break;
			case StatusType.Invulnerability:
				_playerController.IsInvulnerable = true;
				break;
			default:
				throw new ArgumentOutOfRangeException("statusType", statusType, null);
			}
			UIPlayerShipHud hud = _playerController.GetHud();
			if (hud != null)
			{
				hud.SetStatusIconActive(statusType, true);
			}
			SetHealthBarStatusActive(statusType, true);
		}

		private void OnStatusUpdate(StatusType statusType)
		{
			// The tick damages current health times the stored fraction. Example: health 800 and
			// value 0.05 deal 40, so each later tick shrinks as health falls.
			if (statusType == StatusType.Fire && Time.time - _lastFireUpdate >= 1f)
			{
				int shipHealth = _playerController.Ship.Fireable.Health.GetDecrypted();
				// A source without a photonView is reported with view id 0.
				StatusDamage statusDamage = new StatusDamage(shipHealth * _statusValues[(byte)statusType], _statusSourcePlayerController, StatusType.Fire, (_statusSourcePlayerController.photonView == null) ? 0 : _statusSourcePlayerController.photonView.viewID);
				_playerController.Ship.Fireable.DamageLocally(statusDamage);
				// Damage-taken score is added here only for a locally owned bot or disconnected
				// player that is still alive.
				if ((bool)_playerController.photonView && _playerController.photonView.isMine && (_playerController.IsBot() || _playerController.DisconnectedPlayer) && !_playerController.IsDead())
				{
					_playerController.AddHashtableScore(CustomProperties.TOTAL_DAMAGE_TAKEN, shipHealth * _statusValues[(byte)statusType]);
				}
				_lastFireUpdate = Time.time;
			}
		}

		private void OnStatusEnd(StatusType statusType)
		{
			switch (statusType)
			{
			case StatusType.Depressurization:
				_playerController.AimingSpeedScale = 1f;
				break;
			case StatusType.TurbineMalfunction:
				_playerController.Movement.SetActive(true);
				break;
			case StatusType.Invulnerability:
				_playerController.IsInvulnerable = false;
				break;
			default:
				throw new ArgumentOutOfRangeException("statusType", statusType, null);
			// Fire has no end effect apart from hiding its icons.
			case StatusType.Fire:
				break;
			}
			UIPlayerShipHud hud = _playerController.GetHud();
			if (hud != null)
			{
				hud.SetStatusIconActive(statusType, false);
			}
			SetHealthBarStatusActive(statusType, false);
		}

		public void Update()
		{
			bool hasStatus = false;
			for (int i = 0; i < _statusTypeCount; i++)
			{
				if (!(_statusDurations[i] <= 0f))
				{
					bool isStillActive = true;
					_statusDurations[i] -= Time.deltaTime;
					_statusLifetime[i] += Time.deltaTime;
					OnStatusUpdate((StatusType)i);
					if (_statusDurations[i] <= 0f)
					{
						_statusLifetime[i] = 0f;
						_statusDurations[i] = 0f;
						OnStatusEnd((StatusType)i);
						isStillActive = false;
					}
					// HasStatus ends up true only if some status is still active after this
					// frame's countdown.
					if (!hasStatus && isStillActive)
					{
						hasStatus = true;
					}
				}
			}
			HasStatus = hasStatus;
		}

		public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
		{
			// Writes every duration, then every lifetime. The reader expects the same count and
			// order, which holds while both sides share the enum.
			if (stream.isWriting)
			{
				foreach (float statusDuration in _statusDurations)
				{
					stream.SendNext(statusDuration);
				}
				foreach (float statusLifetime in _statusLifetime)
				{
					stream.SendNext(statusLifetime);
				}
			}
			else
			{
				for (int i = 0; i < _statusDurations.Length; i++)
				{
					float oldValue = _statusDurations[i];
					// Received values only toggle health bar icons when they cross zero; no start
					// or end effects run on this side.
					_statusDurations[i] = (float)stream.ReceiveNext();
					UpdateHealthBarStatusIcon(i, oldValue, _statusDurations[i]);
				}
				for (int j = 0; j < _statusLifetime.Length; j++)
				{
					_statusLifetime[j] = (float)stream.ReceiveNext();
				}
			}
		}

		private void SetHealthBarStatusActive(StatusType statusType, bool isActive)
		{
			if (HealthBar != null)
			{
				HealthBar.SetPlayerStatusActive(statusType, isActive);
			}
		}

		private void UpdateHealthBarStatusIcon(int statusIndex, float oldValue, float newValue)
		{
			if (oldValue <= 0f && newValue > 0f)
			{
				SetHealthBarStatusActive((StatusType)statusIndex, true);
			}
			else if (oldValue > 0f && newValue <= 0f)
			{
				SetHealthBarStatusActive((StatusType)statusIndex, false);
			}
		}

		public void OnStatusModuleUsed(StatusType statusType)
		{
			// Does nothing for an inactive status; otherwise it credits a quest for the local
			// player and clears the status.
			if (!(_statusDurations[(byte)statusType] <= 0f))
			{
				if (_playerController.IsGlobalPlayer())
				{
					_playerController.IncrementStatusQuest(statusType);
				}
				ClearStatus(statusType);
			}
		}

		/// <summary>
		/// Runs end effects even if the status was already inactive. So ClearAllStatuses always
		/// restores aiming scale, movement and the invulnerability flag, and hides all four icons.
		/// </summary>
		private void ClearStatus(StatusType statusType)
		{
			_statusDurations[(byte)statusType] = 0f;
			_statusLifetime[(byte)statusType] = 0f;
			OnStatusEnd(statusType);
		}

		public void ClearAllStatuses()
		{
			ClearStatus(StatusType.Depressurization);
			ClearStatus(StatusType.Fire);
			ClearStatus(StatusType.TurbineMalfunction);
			ClearStatus(StatusType.Invulnerability);
		}
	}
}
