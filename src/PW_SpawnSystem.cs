using System.Linq;
using DraviBex.SharedLogic;
using DraviBex.SharedLogic.Modules;
using Submarines;
using UnityDI;
using UnityEngine;

/// <summary>
/// Brings a ship into the battle for this client's member of the room and for each bot the server
/// adds, and chooses where a ship comes back.
/// </summary>
public class PW_SpawnSystem : MonoBehaviour
{
    public static PW_SpawnSystem Instance { get; private set; }

    [SerializeField]
    private int _lives = 3;
    [SerializeField]
    private int _spawnPointsCount = 3;
    private int _selectedSpawnPoint = -1;

    /// <summary>
    /// The spawn point chosen for the next respawn; -1 for none.
    /// </summary>
    public int SelectedSpawnPoint
    {
        get { return _selectedSpawnPoint; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// The members in the room have their ships; then the mode tells the server the level is loaded.
    /// </summary>
    private void Start()
    {
        if (!PhotonNetwork.inRoom)
        {
            return;
        }
        foreach (var member in PhotonNetwork.playerList)
        {
            Spawn(member);
        }
        var gameMode = FindObjectOfType<CtpGameMode>();
        if (gameMode != null)
        {
            gameMode.CallRegisterPlayerLoaded();
        }
    }

    private void OnPhotonPlayerConnected(PhotonPlayer member)
    {
        Spawn(member);
    }

    /// <summary>
    /// A ship of the member's submarine (a bot's from the server, this client's the active one),
    /// owned by the member's ID, with its team; none for a member that has one or an unknown
    /// submarine.
    /// </summary>
    private void Spawn(PhotonPlayer member)
    {
        if (PlayerController.FindPlayerController(member.ID) != null)
        {
            return;
        }
        var isBot = member.CustomProperties["bot"] is bool bot && bot;
        var submarineId = isBot
            ? member.CustomProperties["submarine"] as string
            : ContainerHolder.Container.Resolve<SubmarinesModule>().GetActiveSubmarine().ItemId;
        var definitions = ContainerHolder.Container.Resolve<Definitions>();
        SubmarineDef def;
        if (submarineId == null || !definitions.SubmarineDefDict.TryGetValue(submarineId, out def))
        {
            Debug.LogWarning("No submarine " + submarineId + " for " + member.NickName);
            return;
        }
        // The ship prefab holds the ship's parts: its view, hull, player and health bar.
        var shipBase = Instantiate(Resources.Load<ShipBase>("ShipBase"));
        var ship = shipBase.gameObject;
        ship.name = string.IsNullOrEmpty(member.NickName) ? "Ship " + member.ID : member.NickName;
        var view = ship.GetComponent<PhotonView>();
        view.ownerId = member.ID;
        view.viewID = member.ID * 1000 + 1;
        view.isMine = member.IsLocal || isBot;
        shipBase.ShipID = def.Id;
        shipBase.ScreenName = def.Name;
        shipBase.ShipDef = definitions.GetShipDef(def.Id);
        var health = Mathf.RoundToInt(def.Health);
        ship.GetComponent<Fireable>().Health = health;
        ship.GetComponent<HealthBar>().SetDefaultHealth(health);
        var player = ship.GetComponent<PlayerController>();
        player.Ship = shipBase;
        player.LivesCount = _lives;
        shipBase.playerController = player;
        if (member.IsLocal)
        {
            PlayerController.GlobalPlayer = player;
        }
        var team = member.CustomProperties["team"] is int t ? t : 0;
        if (isBot)
        {
            player.FinishInitialization(team, member.CustomProperties["spid"] is int spid ? spid : -1);
        }
        player.Spawn(ship.name, team, isBot);
        if (member.IsLocal)
        {
            // The overlay's spawn selection, passed at once: it takes the lives the ship comes in
            // with, against which it counts the ones lost.
            var observer = FindObjectsOfType<UIObserver>(true).FirstOrDefault();
            if (observer != null)
            {
                observer.gameObject.SetActive(true);
                observer.gameObject.SetActive(false);
            }
        }
    }

    public void NextSpawnPoint()
    {
        SelectSpawnPoint((_selectedSpawnPoint + 1) % _spawnPointsCount);
    }

    public void PrevSpawnPoint()
    {
        SelectSpawnPoint((_selectedSpawnPoint - 1 + _spawnPointsCount) % _spawnPointsCount);
    }

    /// <summary>
    /// Clears the choice.
    /// </summary>
    public void Reset()
    {
        _selectedSpawnPoint = -1;
    }

    /// <summary>
    /// The point the next respawn uses; -1 chooses none.
    /// </summary>
    public void SelectSpawnPoint(int index)
    {
        _selectedSpawnPoint = index < 0 ? -1 : Mathf.Min(index, _spawnPointsCount - 1);
    }
}
