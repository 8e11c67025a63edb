using System;
using System.Collections.Generic;
using System.Linq;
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
    public IBotBehaviour CurrentBotBehaviour;
    public int LivesCount;
    public bool _aimMode;
    public bool isHighlighted;
    public bool IsInvulnerable;
    public float AimingSpeedScale = 1f;
    public bool DisconnectedPlayer;
    [UnityEngine.SerializeField]
    private string _nickName;
    private int _team;
    private int _spawnPointId;
    private readonly Dictionary<string, float> _scores = new Dictionary<string, float>();
    private bool _isBot;
    private int _spawnHealth;
    private bool _down;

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
