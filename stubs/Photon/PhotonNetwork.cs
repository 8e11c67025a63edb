// Stands in for Photon PUN's network calls and state: one room at a time, joined at once; events go to the battle server stand-in and come back through OnEventCall.
using System.Linq;
using ExitGames.Client.Photon;

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    /// <summary>
    /// Raised with each event that reaches this client (from the battle server, sender 0).
    /// </summary>
    public static EventCallback OnEventCall;

    public static Room room { get; private set; }

    public static bool inRoom
    {
        get { return room != null; }
    }

    /// <summary>
    /// Offline, a room is made on this client alone and nothing is sent.
    /// </summary>
    public static bool offlineMode { get; set; }

    /// <summary>
    /// This client's member of the room; null outside one.
    /// </summary>
    public static PhotonPlayer player { get; private set; }

    public static PhotonPlayer[] playerList { get; private set; } = new PhotonPlayer[0];

    /// <summary>
    /// The nickname this client joins with.
    /// </summary>
    public static string playerName { get; set; } = "";

    /// <summary>
    /// Makes the room with the options and joins it at once, as its only client; online, the battle
    /// server stand-in places the member on a team.
    /// </summary>
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (room != null)
        {
            return false;
        }
        room = new Room(roomName, roomOptions);
        player = new PhotonPlayer { ID = 1, IsLocal = true, NickName = playerName };
        playerList = new[] { player };
        if (!offlineMode)
        {
            Servers.BattleServer.Join(room, player);
        }
        return true;
    }

    public static bool LeaveRoom()
    {
        if (room == null)
        {
            return false;
        }
        room = null;
        player = null;
        playerList = new PhotonPlayer[0];
        Servers.BattleServer.Leave();
        return true;
    }

    /// <summary>
    /// Sends the content to the battle server; nothing goes out offline or outside a room.
    /// </summary>
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options = null)
    {
        if (room == null || offlineMode)
        {
            return false;
        }
        Servers.BattleServer.Receive(eventCode, eventContent, player.ID);
        return true;
    }

    // A member the server adds; the scene's behaviours hear of it through OnPhotonPlayerConnected, as PUN tells them.
    internal static void AddPlayer(PhotonPlayer member)
    {
        playerList = playerList.Concat(new[] { member }).ToArray();
        UnityEngine.Engine.SendToAll("OnPhotonPlayerConnected", member);
    }

    // Each frame, as PUN's handler dispatches what came in: the battle server's answers and clock.
    internal static void Service()
    {
        Servers.BattleServer.Tick();
    }

    internal static void Deliver(byte eventCode, object content, int senderId)
    {
        if (room != null)
        {
            OnEventCall?.Invoke(eventCode, content, senderId);
        }
    }

    internal static void Reset()
    {
        room = null;
        player = null;
        playerList = new PhotonPlayer[0];
        offlineMode = false;
        playerName = "";
        OnEventCall = null;
        Servers.BattleServer.Reset();
    }
}

public class Room
{
    public Room(string name, RoomOptions options)
    {
        Name = name;
        MaxPlayers = options == null ? (byte)0 : options.MaxPlayers;
        if (options != null && options.CustomRoomProperties != null)
        {
            foreach (var property in options.CustomRoomProperties)
            {
                CustomProperties[property.Key] = property.Value;
            }
        }
    }

    public string Name { get; private set; }

    public byte MaxPlayers { get; private set; }

    public Hashtable CustomProperties { get; } = new Hashtable();
}

public class RoomOptions
{
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class RaiseEventOptions
{
}
