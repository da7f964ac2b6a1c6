/*
 * Shows an incoming room request with accept and reject buttons, and reports each press to whoever
 * assigned the callbacks, passing the cell's requestId. Awake runs the base class's Awake first
 * and then hooks both buttons once. The message text is picked from the request type after the
 * base class loads the request UI.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIRequestReceivedCell : UIRequestCell
    {
        [SerializeField] Image acceptButtonImage = null;
        [SerializeField] Image rejectButtonImage = null;
        /// <summary>
        /// Callers assign these to handle presses; each gets the cell's requestId, and when one is
        /// unset its press does nothing.
        /// </summary>
        public Action<string> OnAcceptRequestAction, OnRejectRequestAction;
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        void Initialize()
        {
            acceptButtonImage.GetComponent<Button>().onClick.AddListener(OnAcceptButtonPressedEvent);
            rejectButtonImage.GetComponent<Button>().onClick.AddListener(OnRejectButtonPressedEvent);
        }

        protected override void LoadRoomRequestUI()
        {
            base.LoadRoomRequestUI();
            // Only the in-app invite and pending-membership types get their own message; for any
            // other type the label keeps the text left after the base call.
            if (requestType == (int)ELVONOEnum.ELVONORoomRequestType.RoomRequestTypeInAppInvite)
            {
                messageLabel.text = Registry.localization.GetText("Group_InvitationReceivedGeneral");
            }
            else if (requestType == (int)ELVONOEnum.ELVONORoomRequestType.RoomRequestTypeMembershipPending)
            {
                messageLabel.text = Registry.localization.GetText("Group_JoinRequestReceived");
            }
        }


        void OnAcceptButtonPressedEvent()
        {
            // A press with no handler assigned is ignored.
            if (OnAcceptRequestAction != null)
            {
                OnAcceptRequestAction.Invoke(requestId);
            }
        }

        void OnRejectButtonPressedEvent()
        {
            if (OnRejectRequestAction != null)
            {
                OnRejectRequestAction.Invoke(requestId);
            }
        }
    }
}
