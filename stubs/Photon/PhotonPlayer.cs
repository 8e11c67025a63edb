// Stands in for Photon PUN's player in a room.
public class PhotonPlayer
{
    public int ID { get; set; }

    public bool IsLocal { get; set; }

    public string NickName { get; set; }

    public ExitGames.Client.Photon.Hashtable CustomProperties { get; } = new ExitGames.Client.Photon.Hashtable();
}
