// Stands in for Photon PUN's network state: no room until one is set.
public static class PhotonNetwork
{
    public static Room room { get; set; }

    public static bool offlineMode { get; set; }

    public static PhotonPlayer[] playerList { get; set; } = new PhotonPlayer[0];

    // No battle server is reached: an event is delivered only while in a room.
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable)
    {
        return room != null;
    }
}

public class Room
{
    public ExitGames.Client.Photon.Hashtable CustomProperties { get; } = new ExitGames.Client.Photon.Hashtable();
}
