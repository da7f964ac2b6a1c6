// Stand-in for PUN classic's PhotonView, RPCs and observed-view serialization, PhotonStream, the PunRPC attribute and
// Photon.MonoBehaviour / Photon.PunBehaviour: RPCs and view data go through the relay on the stand-in server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public enum PhotonTargets { All, Others, MasterClient, AllViaServer }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public struct PhotonMessageInfo { }

public class PhotonStream
{
    internal readonly List<object> values;
    int next;

    internal PhotonStream(bool write, List<object> values)
    {
        isWriting = write;
        this.values = values;
    }

    public bool isWriting { get; }
    public void SendNext(object obj) => values.Add(obj);
    public object ReceiveNext() => values[next++];
}

// A scene view: it is owned by the master client, whose observed components (those of its GameObject with
// OnPhotonSerializeView) write ten times a second for the others to read.
public class PhotonView : Photon.MonoBehaviour
{
    static readonly List<PhotonView> views = new List<PhotonView>();
    static (string, float) idLoad;
    static int lastId;

    // The id the scene gives; when unset, the next number of this scene load in creation order (so the same scene
    // gets the same ids on every process).
    public int viewID;
    float nextSend;

    public static PhotonView Get(Component component) => component.GetComponent<PhotonView>();

    internal static PhotonView Find(int id)
    {
        var view = views.FirstOrDefault(v => v && v.viewID == id);
        if (view == null) Debug.LogWarning("Received a message for view ID " + id + " but this PhotonView does not exist");
        return view;
    }

    void Awake()
    {
        var load = (SceneManager.GetActiveScene().name, Time.levelLoadTime);
        if (load != idLoad || views.Count == 0) { idLoad = load; lastId = 0; }
        if (viewID == 0) viewID = ++lastId;
        views.Add(this);
    }

    void OnDestroy() => views.Remove(this);

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (PhotonNetwork.room == null)
        {
            Debug.LogWarning("RPCs can only be sent in rooms: " + methodName);
            return;
        }
        bool here = target == PhotonTargets.All || target == PhotonTargets.MasterClient && PhotonNetwork.isMasterClient;
        if (!(here && target == PhotonTargets.MasterClient))
            PhotonNetwork.Post("rpc", new JObject
            {
                ["id"] = viewID, ["method"] = methodName, ["args"] = new JArray(parameters.Select(PhotonValues.Encode)),
                ["target"] = target == PhotonTargets.AllViaServer ? "all" : target == PhotonTargets.MasterClient ? "master" : "others"
            });
        if (here) Execute(methodName, parameters);
    }

    // Runs the [PunRPC] method of that name and argument count on each script of the GameObject that has one.
    internal void Execute(string methodName, object[] args)
    {
        bool found = false;
        foreach (var script in GetComponents<UnityEngine.MonoBehaviour>())
            for (var t = script.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length && Attribute.IsDefined(x, typeof(PunRPC)));
                if (m == null) continue;
                Messages.Invoke(script, m, args);
                found = true;
                break;
            }
        if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with [PunRPC] taking " + args.Length + " arguments");
    }

    IEnumerable<Component> Observed() =>
        GetComponents<UnityEngine.MonoBehaviour>().Where(c => Messages.Find(c.GetType(), "OnPhotonSerializeView", 2) != null);

    internal void Serialize(PhotonStream stream)
    {
        foreach (var c in Observed()) Messages.Call(c, "OnPhotonSerializeView", stream, new PhotonMessageInfo());
    }

    void Update()
    {
        if (!PhotonNetwork.isMasterClient || PhotonNetwork.playerList.Length < 2 || Time.time < nextSend) return;
        nextSend = Time.time + 0.1f;
        var stream = new PhotonStream(true, new List<object>());
        Serialize(stream);
        if (stream.values.Count > 0)
            PhotonNetwork.Post("view", new JObject { ["id"] = viewID, ["data"] = new JArray(stream.values.Select(PhotonValues.Encode)) });
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => PhotonView.Get(this);
    }

    // The callbacks PhotonNetwork sends by name, to override.
    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnPhotonCreateRoomFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg) { }
        public virtual void OnPhotonJoinRoomFailed(object[] codeAndMsg) { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
        public virtual void OnDisconnectedFromPhoton() { }
    }
}
