using System.Collections.Generic;
using ELVONO;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.Requests;
using Newtonsoft.Json.Linq;
using StandIn;
using StandInServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ChatCoreTests
    {
        [Fact]
        public void ChatSignsInWithAnIssuedTokenAndRoomActionsComeBackAsEvents()
        {
            var server = new Server();
            server.Start(0);
            ServerClient.Port = server.Port;
            ServerClient.Reset();
            var messages = new List<IFIZZChatMessageAction>();
            var customs = new List<IFIZZCustomAction>();
            System.Action<IFIZZChatMessageAction> onMessage = messages.Add;
            System.Action<IFIZZCustomAction> onCustom = customs.Add;
            ELVONOEvents.OnChatMessageAction += onMessage;
            ELVONOEvents.OnCustomAction += onCustom;
            try
            {
                Game.Start();
                var chat = server.Get<ChatService>("chat");
                // The other side: a second chat user on a plain connection.
                var friend = new ServerClient(server.Port);
                var friendHeard = new List<string>();
                friend.Subscribe("chat", (op, args) => friendHeard.Add(op + " " + args["args"][0]));
                friend.Call("chat", "connect", new JObject { ["token"] = chat.IssueToken("friend") });

                // The game signs in to chat after its PlayFab login (ChatTests checks that job).
                Game.Until(() => FIZZSDK.IsConnected());

                IFIZZCreateRoomRequest roomRequest;
                FIZZSDK.CreatePrivateChatRoomCreationRequest("friend", out roomRequest);
                string roomId = null;
                FIZZSDK.ProcessChatRoomCreationRequest(roomRequest, (request, error) => roomId = request.RoomId);
                Game.Until(() => roomId != null);
                Assert.Equal(roomId, FIZZSDK.GetPrivateChatRoom("friend").RoomId);

                IFIZZActionRequest send;
                IFIZZChatMessageAction sent;
                FIZZSDK.CreateChatMessageSendRequest("hello", roomId, out send, out sent);
                FIZZSDK.ProcessChatMessageSendRequest(send, (request, action, error) => { });
                Game.Until(() => messages.Count == 1 && friendHeard.Exists(heard => heard.StartsWith("onChatMessageAction") && heard.Contains("hello")));
                Assert.True(messages[0].IsSelfAction);

                // A challenge-like answer: JSON text inside the action's JSON.
                const string data = "{\"level\":3,\"from\":\"Bob \\\"B\\\" Ønes\"}";
                friend.Call("chat", "custom", new JObject { ["roomId"] = roomId, ["data"] = data });
                Game.Until(() => customs.Count == 1);
                Assert.Equal(data, customs[0].Data);
                Assert.False(customs[0].IsSelfAction);
                Assert.Equal(roomId, customs[0].RoomId);
                Assert.Equal(data, ((IFIZZCustomAction)FIZZSDK.GetRoom(roomId).LatestAction).Data);
                friend.Close();
            }
            finally
            {
                ELVONOEvents.OnChatMessageAction -= onMessage;
                ELVONOEvents.OnCustomAction -= onCustom;
                FIZZSDK.Shutdown();
                ServerClient.Reset();
                server.Stop();
            }
        }
    }
}
