/*
 * Shows an outgoing room request with one cancel button that passes the cell's requestId to
 * OnCancelRequestAction. Awake runs the base Awake before hooking the button, and the message text
 * follows the request type.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIRequestSentCell : UIRequestCell
    {
        [SerializeField] Image cancelButtonImage = null;
        public Action<string> OnCancelRequestAction;
        
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }
        
        void Initialize()
        {
            cancelButtonImage.GetComponent<Button>().onClick.AddListener(OnCancelButtonPressedEvent);
        }

        protected override void LoadRoomRequestUI()
        {
            base.LoadRoomRequestUI();
            // Request types other than these two leave the label as it stood after the base call.
            if (requestType == (int)ELVONOEnum.ELVONORoomRequestType.RoomRequestTypeInAppInvite)
            {
                messageLabel.text = Registry.localization.GetText("Group_RequestedToJoin");
            }
            else if (requestType == (int)ELVONOEnum.ELVONORoomRequestType.RoomRequestTypeMembershipPending)
            {
                messageLabel.text = Registry.localization.GetText("Group_InvitationSent");
            }
        }

        void OnCancelButtonPressedEvent()
        {
            // With no handler assigned, the press is ignored.
            if (OnCancelRequestAction != null)
            {
                OnCancelRequestAction.Invoke(requestId);
            }
        }
    }
}
