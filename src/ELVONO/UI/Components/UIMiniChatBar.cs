/*
 * Shows the last three chat messages of the default room in three bubbles, and opens the full chat
 * when the button is pressed. Awake fills the bubbles with placeholder text. Once connected, the
 * id of the first default room is stored and the bubbles are reset. From then on, each chat
 * message for that room scrolls in with the sender's nick tinted in front of it. Listeners are
 * added in OnEnable and removed in OnDisable.
 */
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.UI.Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ELVONO.UI.Components
{
    public class UIMiniChatBar : UITransitableComponent
    {
        [SerializeField]
        private Button chatButton;

        [SerializeField]
        private TextWithEmoji[] chatBubbles;

        /// <summary>
        /// Rolling buffer of the three texts shown, with index 2 the newest.
        /// </summary>
        private string[] messages;

        /// <summary>
        /// Stays empty until OnElvonoConnected finds a default room, and until then no message
        /// matches.
        /// </summary>
        private string roomId;

        protected override void Awake()
        {
            base.Awake();

            Initialize();
        }

        public override void OnEnable()
        {
            base.OnEnable();

            chatButton.onClick.AddListener(ChatButtonClickHandler);

            ELVONOEvents.OnChatMessageAction += OnChatMessageAction;
            ELVONOEvents.OnElvonoConnected += OnElvonoConnected;
        }

        public override void OnDisable()
        {
            base.OnDisable();

            chatButton.onClick.RemoveListener(ChatButtonClickHandler);

            ELVONOEvents.OnChatMessageAction -= OnChatMessageAction;
            ELVONOEvents.OnElvonoConnected -= OnElvonoConnected;
        }

        private void Initialize()
        {
            roomId = string.Empty;
            messages = new string[3];
            messages[0] = string.Empty;
            messages[1] = string.Empty;
            messages[2] = string.Empty;

            LoadDummyMessages();
        }

        private void LoadDummyMessages()
        {
            AddMessages("....");
            AddMessages("....");
            AddMessages("....");
        }

        /// <summary>
        /// Shifts each message up one slot and puts the new one last, so the oldest drops out: [a,
        /// b, c] plus d gives [b, c, d]. Nothing changes unless exactly three bubbles are assigned.
        /// </summary>
        private void AddMessages(string message)
        {
            if (chatBubbles.Length == 3)
            {
                messages[0] = messages[1];
                messages[1] = messages[2];
                messages[2] = message;

                chatBubbles[0].text = messages[0];
                chatBubbles[1].text = messages[1];
                chatBubbles[2].text = messages[2];
            }
        }

        /// <summary>
        /// Three placeholder adds push every earlier message out of the buffer.
        /// </summary>
        private void Reset()
        {
            LoadDummyMessages();
        }

        /// <summary>
        /// Turns the user's nick color into six hex digits for a rich text color tag. For example,
        /// r = 1, g = 0, b = 1 gives FF00FF.
        /// </summary>
        private string GetHexColor(string userId)
        {
            Color nickColor = Utils.GetUserNickColor(userId);
            return string.Format("{0:X2}{1:X2}{2:X2}", Mathf.RoundToInt(nickColor.r * 255), 
                Mathf.RoundToInt(nickColor.g * 255), Mathf.RoundToInt(nickColor.b * 255));
        }

        #region Event Handlers

        private void ChatButtonClickHandler()
        {
            if (FIZZUISDK.Instance != null)
            {
                FIZZUISDK.Instance.LaunchElvono();
            }
        }

        private void OnChatMessageAction(IFIZZChatMessageAction action)
        {
            // A message is shown only when its room id equals the stored one.
            if (string.Compare(action.RoomId, roomId) == 0)
            {
                AddMessages(string.Format("<color=#{0}>{1}</color> {2}", GetHexColor(action.UserId), action.Nick, action.Message));
            }
        }

        private void OnElvonoConnected()
        {
            IList<ELVONORoom> rooms = FIZZSDKWrapper.GetRooms(ELVONOEnum.ELVONORoomType.RoomTypeDefault);
            // If no default room exists, roomId keeps its previous value, but the bubbles are
            // still reset.
            if (rooms.Count > 0)
            {
                roomId = rooms[0].RoomId;
            }
            Reset();
        }
        #endregion
    }
}
