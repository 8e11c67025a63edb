using System.Collections.Generic;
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

    public PlayerStatusController PlayerStatusController { get; } = new PlayerStatusController();

    private void Awake()
    {
        PlayerStatusController.SetPlayerController(this);
        PlayerList.Add(this);
    }

    private void Update()
    {
        PlayerStatusController.Update();
    }

    private void OnDestroy()
    {
        PlayerList.Remove(this);
        if (GlobalPlayer == this)
        {
            GlobalPlayer = null;
        }
    }

    public void FinishInitialization(int team, int spawnPointId)
    {
        _team = team;
        _spawnPointId = spawnPointId;
    }

    public bool IsBot()
    {
        return CurrentBotBehaviour != null;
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
