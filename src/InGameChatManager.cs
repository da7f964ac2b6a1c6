/*
 * Relays smile indices to other players with a Photon RPC.
 */
using UnityEngine;

public class InGameChatManager : Photon.MonoBehaviour {
    public static InGameChatManager instance = null;

    private void Awake()
    {
        instance = this;
    }

    [PunRPC]
    public void SendSmile(bool shouldSendRcp, int index)
    {
        if (shouldSendRcp)
        {
            // Other clients get the same RPC with false, so they show the smile through ChatPanel
            // instead of sending it again.
            photonView.RPC("SendSmile", PhotonTargets.Others, false, index);
            PhotonNetwork.SendOutgoingCommands();
        }
        else
        {
            ChatPanel.instance.ReceiveSmile(index);
        }
    }
}
