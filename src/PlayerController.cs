using System;
using System.Collections.Generic;
using System.Linq;
using Content.Source.Bots;
using Submarines;

/// <summary>
/// The player of one ship, human or bot; every living controller is in PlayerList.
/// </summary>
public class PlayerController : Photon.MonoBehaviour
{
    public static readonly List<PlayerController> PlayerList = new List<PlayerController>();
    /// <summary>
    /// The local human player; null outside a battle.
    /// </summary>
    public static PlayerController GlobalPlayer;

    /// <summary>
    /// Raised when a ship comes into the battle, and again when it respawns.
    /// </summary>
    public static event Action<PlayerController> GlobalOnPlayerSpawn = delegate { };
    public static event Action<PlayerController> GlobalOnPlayerDestroy = delegate { };

    public ShipBase Ship;
    public PlayerMovement Movement;
    /// <summary>
    /// Every ship has one; it drives a bot, and the local ship in the tutorial.
    /// </summary>
    public BotBehaviour CurrentBotBehaviour;
    public int LivesCount;
    public bool _aimMode;
    public bool isHighlighted;
    public bool IsInvulnerable;
    public float AimingSpeedScale = 1f;
    public bool DisconnectedPlayer;
    /// <summary>
    /// Whether the enemy sees the ship; nothing hides one unless a test does.
    /// </summary>
    public bool IsNoticed = true;
    /// <summary>
    /// The auxiliary weapon (hardpoint 1) may fire by itself once the target is locked.
    /// </summary>
    public bool AuxWeaponEnabled = true;
    [UnityEngine.SerializeField]
    private string _nickName;
    private int _team;
    private int _spawnPointId;
    private readonly Dictionary<string, float> _scores = new Dictionary<string, float>();
    private bool _isBot;
    private int _spawnHealth;
    private bool _down;
    private PlayerTargetableSearcher _targetableSearcher;
    private AttackerController _attackerController;
    private HardpointSystem _hardpointSystem;
    private int _aimingHardpointId = -1;

    public PlayerStatusController PlayerStatusController { get; } = new PlayerStatusController();

    private void Awake()
    {
        PlayerStatusController.SetPlayerController(this);
        PlayerList.Add(this);
    }

    /// <summary>
    /// The local ship at 0 health loses a life once and switches the respawn overlay on.
    /// </summary>
    private void Update()
    {
        PlayerStatusController.Update();
        // A bot's behaviour drives it each frame; in the tutorial the local ship's steers it too.
        if (CurrentBotBehaviour != null && Ship != null && !IsDead() && (IsBot() || (IsGlobalPlayer() && TutorialManager.NeedTutorial)))
        {
            CurrentBotBehaviour.PerformMovement();
        }
        if (IsGlobalPlayer() && !_down && Ship != null && Ship.Fireable.Health <= 0)
        {
            _down = true;
            LivesCount--;
            AddHashtableScore(CustomProperties.DEATHS, 1);
            var observer = FindObjectsOfType<UIObserver>(true).FirstOrDefault();
            if (observer != null)
            {
                observer.gameObject.SetActive(true);
                observer.Show();
            }
        }
    }

    private void OnDestroy()
    {
        GlobalOnPlayerDestroy(this);
        PlayerList.Remove(this);
        if (GlobalPlayer == this)
        {
            GlobalPlayer = null;
        }
    }

    /// <summary>
    /// Takes the member's name, team and bot flag as the ship comes into the battle, and the
    /// health it comes back with.
    /// </summary>
    public void Spawn(string nickName, int team, bool isBot)
    {
        _nickName = nickName;
        _team = team;
        _isBot = isBot;
        _spawnHealth = Ship.Fireable.Health;
        GlobalOnPlayerSpawn(this);
    }

    /// <summary>
    /// The local player's team becomes the mode's.
    /// </summary>
    public void FinishInitialization(int team, int spawnPointId)
    {
        _team = team;
        _spawnPointId = spawnPointId;
        if (IsGlobalPlayer())
        {
            GameModeBase.PlayerTeamId = team;
        }
    }

    public bool IsBot()
    {
        return _isBot;
    }

    /// <summary>
    /// Back in the battle at full health, the respawn overlay off.
    /// </summary>
    public void ForceRespawn()
    {
        Ship.Fireable.Health = _spawnHealth;
        _down = false;
        var observer = FindObjectOfType<UIObserver>();
        if (observer != null)
        {
            observer.gameObject.SetActive(false);
        }
        GlobalOnPlayerSpawn(this);
    }

    /// <summary>
    /// The player leaves the match: its line shows it left, and the room is left.
    /// </summary>
    public void ExitMatch()
    {
        DisconnectedPlayer = true;
        PhotonNetwork.LeaveRoom();
    }

    public void SpectateNextShip()
    {
        Spectate(1);
    }

    public void SpectatePreviousShip()
    {
        Spectate(-1);
    }

    // The next living ship after the one watched, in the order of PlayerList.
    private void Spectate(int step)
    {
        var living = PlayerList.Where(p => p != this && !p.IsDead()).ToList();
        if (living.Count == 0)
        {
            return;
        }
        var scene = PW_GameSceneInitial.Instance;
        var index = living.IndexOf(scene.ObservedPlayer);
        index = index < 0 ? (step > 0 ? 0 : living.Count - 1) : (index + step + living.Count) % living.Count;
        scene.Observe(living[index]);
    }

    /// <summary>
    /// The ship whose view belongs to that player id, or null.
    /// </summary>
    public static PlayerController FindPlayerController(int playerId)
    {
        return PlayerList.Find(player => player.photonView != null && player.photonView.ownerId == playerId);
    }

    /// <summary>
    /// The local human's ship; this client also owns the views of bots.
    /// </summary>
    public bool IsMyPlayer
    {
        get { return IsMine() && !IsBot(); }
    }

    /// <summary>
    /// Points this player helped capture in the match, for the capture quest.
    /// </summary>
    public int CpQuestCount { get; private set; }

    public void IncrementCpQuest()
    {
        CpQuestCount++;
    }

    public bool IsMine()
    {
        return photonView != null && photonView.isMine;
    }

    public bool IsGlobalPlayer()
    {
        return this == GlobalPlayer;
    }

    public bool IsAllyForLocalPlayer()
    {
        return GlobalPlayer != null && GlobalPlayer.GetTeam() == _team;
    }

    public int GetTeam()
    {
        return _team;
    }

    public string GetNickName()
    {
        return _nickName;
    }

    public bool IsDead()
    {
        return Ship.Fireable.Health <= 0;
    }

    public float GetHealthProcent()
    {
        return (float)Ship.Fireable.Health / Ship.ShipDef.Health;
    }

    public int GetHealth()
    {
        return Ship.Fireable.Health;
    }

    /// <summary>
    /// A hit on the ship: its damage, then the status it carries (none for a null id) at the
    /// hit's chance, as the status rules let it through.
    /// </summary>
    public void TakeHit(DamageBase damage, string statusId = null, float statusDuration = 0f, float statusChance = 0f, float statusValue = 0f)
    {
        Ship.Fireable.DamageLocally(damage);
        AttackerController.AddAttacker(damage.SourcePlayerController);
        if (!string.IsNullOrEmpty(statusId))
        {
            PlayerStatusController.TryApplyStatus(statusId, statusDuration, statusChance, statusValue, damage.SourcePlayerController);
        }
    }

    public PlayerTargetableSearcher TargetableSearcher
    {
        get { return _targetableSearcher ?? (_targetableSearcher = new PlayerTargetableSearcher(this)); }
    }

    /// <summary>
    /// Who has hit this ship.
    /// </summary>
    public AttackerController AttackerController
    {
        get { return _attackerController ?? (_attackerController = new AttackerController()); }
    }

    public bool IsAttacked
    {
        get { return AttackerController.HasAttackers; }
    }

    public HardpointSystem HardpointSystem
    {
        get { return _hardpointSystem ?? (_hardpointSystem = new HardpointSystem(Ship)); }
    }

    /// <summary>
    /// Whether this ship sees the other: a living ship that is noticed.
    /// </summary>
    public bool CheckPlayerVisibility(PlayerController other)
    {
        return other != null && other.Ship != null && !other.IsDead() && other.IsNoticed;
    }

    /// <summary>
    /// Takes aim with the subsystem of that hardpoint.
    /// </summary>
    public void BeginAiming(int hardpointId)
    {
        _aimingHardpointId = hardpointId;
    }

    /// <summary>
    /// Ends the aim; with fire, the hardpoint aimed with fires once.
    /// </summary>
    public void StopAiming(bool fire)
    {
        if (fire && _aimingHardpointId >= 0)
        {
            HardpointSystem.GetHardpointById(_aimingHardpointId).Fire();
        }
        _aimingHardpointId = -1;
    }

    /// <summary>
    /// The local ship's targeting HUD for its main weapon: the guided one for a long-range weapon;
    /// null for other ships.
    /// </summary>
    public UIPlayerTargetingHud GetTargetingHud()
    {
        var hud = GetHud();
        if (hud == null)
        {
            return null;
        }
        var weapon = Ship != null ? Ship.MainWeapon : null;
        return weapon != null && weapon.Turret != null && weapon.Turret.SubsystemType == SubSystemType.LONGRANGEWEAPON
            ? hud.GetGuidedWeaponTargetingHud()
            : hud.GetDefaultTargetingHud();
    }

    public UIPlayerShipHud GetHud()
    {
        return IsGlobalPlayer() ? FindObjectOfType<UIPlayerShipHud>() : null;
    }

    /// <summary>
    /// Status quests are counted by the quest server.
    /// </summary>
    public void IncrementStatusQuest(PlayerStatusController.StatusType statusType, bool applied = false)
    {
    }

    public void AddHashtableScore(string key, float value)
    {
        _scores[key] = GetScore(key) + value;
    }

    public int GetFrags()
    {
        return (int)GetScore(CustomProperties.KILLS);
    }

    public int GetAssists()
    {
        return (int)GetScore(CustomProperties.ASSISTS);
    }

    public int GetDeaths()
    {
        return (int)GetScore(CustomProperties.DEATHS);
    }

    public float GetTotalDamageDealt()
    {
        return GetScore(CustomProperties.TOTAL_DAMAGE_DEALT);
    }

    public float GetTotalDamageTaken()
    {
        return GetScore(CustomProperties.TOTAL_DAMAGE_TAKEN);
    }

    private float GetScore(string key)
    {
        float value;
        return _scores.TryGetValue(key, out value) ? value : 0f;
    }
}
