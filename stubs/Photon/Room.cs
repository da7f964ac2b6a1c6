// Stand-in for PUN classic's Room, RoomOptions, PhotonPlayer and Photon's Hashtable: what the client knows of its room
// and players; changes go to the relay on the stand-in server (stubs/Server/Relay.cs).
using Newtonsoft.Json.Linq;

public class Room
{
    bool isVisible, isOpen;

    internal Room(string name, bool open, bool visible, ExitGames.Client.Photon.Hashtable properties)
    {
        this.name = name;
        isOpen = open;
        isVisible = visible;
        customProperties = properties;
    }

    public string name { get; }
    public ExitGames.Client.Photon.Hashtable customProperties { get; }
    public bool visible { get => isVisible; set { isVisible = value; SendFlags(); } }
    public bool IsVisible { get => visible; set => visible = value; }
    public bool open { get => isOpen; set { isOpen = value; SendFlags(); } }

    void SendFlags() => PhotonNetwork.Post("room", new JObject { ["open"] = isOpen, ["visible"] = isVisible });

    // The relay hands the change to everyone in the room, this client too (OnPhotonCustomRoomPropertiesChanged).
    // The game sets no expected values and no web hooks.
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet, ExitGames.Client.Photon.Hashtable expectedValues = null, bool webForward = false) =>
        PhotonNetwork.Post("roomProps", new JObject { ["props"] = PhotonValues.Props(propertiesToSet) });
}

public class RoomOptions
{
    public int maxPlayers;
    public bool isVisible = true;
    public ExitGames.Client.Photon.Hashtable customRoomProperties;
    public string[] customRoomPropertiesForLobby;
}

public class PhotonPlayer
{
    internal string nickName;

    public PhotonPlayer(bool isLocal, int actorID, string name)
    {
        this.isLocal = isLocal;
        ID = actorID;
        nickName = name;
    }

    public readonly bool isLocal;
    public int ID { get; internal set; }
    public ExitGames.Client.Photon.Hashtable customProperties { get; } = new ExitGames.Client.Photon.Hashtable();

    public string name
    {
        get => nickName;
        set { nickName = value; Send(new JObject { ["name"] = value }); }
    }

    // Kept here at once (outside a room too: the relay gets them on joining), and sent to the room's other players.
    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
    {
        PhotonValues.Merge(customProperties, propertiesToSet);
        Send(new JObject { ["props"] = PhotonValues.Props(propertiesToSet) });
    }

    void Send(JObject change)
    {
        change["id"] = ID;
        PhotonNetwork.Post("player", change);
    }
}

namespace ExitGames.Client.Photon
{
    // A missing key reads as null.
    public class Hashtable : System.Collections.Generic.Dictionary<object, object>
    {
        public new object this[object key]
        {
            get => TryGetValue(key, out var value) ? value : null;
            set => base[key] = value;
        }
    }
}
