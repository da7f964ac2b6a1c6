/*
 * Shows the members of a user room in a recycling scroll list and offers per-member actions.
 * SetData stores the title and re-reads the room by id. Each show or refresh first closes the view
 * if the room is deleted, left, kicked or not a user room, then reloads the list with the scroll
 * at the top. The scroll rect pulls rows back through GetItemCount and GetListItem. Room events
 * subscribed in OnUIEnable either reload the list in place or slide the view out, and SetData must
 * run before the first show because every path reads the stored room.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.UI.Core;
using ELVONO.Actions;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;
using ELVONO.Repository;
using ELVONO.UI.Components.Extentions;

namespace ELVONO.UI.Components
{
	/// <summary>
	/// Acts as its own scroll data source, so the list only changes when LoadUI copies the room's
	/// MembersList into membersData and calls RefreshContent.
	/// </summary>
	public class UIGroupMembersView : UITransitableComponent, ICustomScrollRectDataSource
	{
		[SerializeField]
		private Text title;
		[SerializeField]
		private Image background;
		[SerializeField]
		private Button backButton;
		[SerializeField]
		private Button addButton;
		[SerializeField]
		private Text membersCountText;
		[SerializeField]
		private CustomScrollRect scrollrect;

		/// <summary>
		/// Taken from the SDK instance in Initialize and may be null, which is why
		/// OnAddButtonPressed checks it before use.
		/// </summary>
		private UISearchView searchView;
		/// <summary>
		/// Prefab loaded once and used only as the template that GetListItem clones when the scroll
		/// rect has no spare cell to reuse.
		/// </summary>
		private UIGroupMemberCellView memberCellView;

		private ELVONORoom data;
		/// <summary>
		/// Starts as an empty list in Initialize, so GetItemCount returns 0 rather than failing if
		/// the scroll rect asks for rows before the first LoadUI.
		/// </summary>
		private List<ELVONOUserInRoom> membersData;

		#region MonoBehaviour

		protected override void Awake()
		{
			base.Awake();
			Initialize();
			Localize();
		}

		private void Start()
		{
			if(applyConfig)
			{
				UpdateConfiguration();
			}
		}

		#endregion

		#region UITransitionableComponent

		public override void OnUIEnable()
		{
			base.OnUIEnable();
			// Every listener added here is removed in OnUIDisable, so enabling the view again does
			// not stack duplicate handlers.
			backButton.onClick.AddListener(OnBackButtonPressed);
			addButton.onClick.AddListener(OnAddButtonPressed);

			ELVONOEvents.OnMemberListAvailable += OnMemberListAvailable;
			ELVONOEvents.OnRoomDeleted += OnRoomDeleted;

			ELVONOEvents.OnKickUserAction += OnKickUserAction;
			ELVONOEvents.OnAppKickedUserAction += OnAppKickedUserAction;
			ELVONOEvents.OnJoinRoomAction += OnJoinRoomAction;
			ELVONOEvents.OnJoinRoomRequestAction += OnJoinRoomRequestAction;
			ELVONOEvents.OnLeaveRoomAction += OnLeaveRoomAction;
			ELVONOEvents.OnAppRemovedUserAction += OnAppRemovedUserAction;
			ELVONOEvents.OnRoomInviteAction += OnRoomInviteAction;
			ELVONOEvents.OnCancelRoomInviteAction += OnCancelRoomInviteAction;
			ELVONOEvents.OnAdminRejectedRequestAction += OnAdminRejectedRequestAction;
			ELVONOEvents.OnUserCanceledRequestAction += OnUserCanceledRequestAction;
			ELVONOEvents.OnUserRejectedInviteAction += OnUserRejectedInviteAction;
		}

		public override void OnUIDisable()
		{
			base.OnUIDisable();
			backButton.onClick.RemoveListener(OnBackButtonPressed);
			addButton.onClick.RemoveListener(OnAddButtonPressed);

			ELVONOEvents.OnMemberListAvailable -= OnMemberListAvailable;
			ELVONOEvents.OnRoomDeleted -= OnRoomDeleted;

			ELVONOEvents.OnKickUserAction -= OnKickUserAction;
			ELVONOEvents.OnAppKickedUserAction -= OnAppKickedUserAction;
			ELVONOEvents.OnJoinRoomAction -= OnJoinRoomAction;
			ELVONOEvents.OnJoinRoomRequestAction -= OnJoinRoomRequestAction;
			ELVONOEvents.OnLeaveRoomAction -= OnLeaveRoomAction;
			ELVONOEvents.OnAppRemovedUserAction -= OnAppRemovedUserAction;
			ELVONOEvents.OnRoomInviteAction -= OnRoomInviteAction;
			ELVONOEvents.OnCancelRoomInviteAction -= OnCancelRoomInviteAction;
			ELVONOEvents.OnAdminRejectedRequestAction -= OnAdminRejectedRequestAction;
			ELVONOEvents.OnUserCanceledRequestAction -= OnUserCanceledRequestAction;
			ELVONOEvents.OnUserRejectedInviteAction -= OnUserRejectedInviteAction;
		}

		public override void OnUIShow()
		{
			base.OnUIShow();
			// CheckRoomSettings may already have started hiding the view, but LoadUI still runs
			// and simply returns for rooms that are not user rooms.
			CheckRoomSettings();
			LoadUI(true);
		}

		public override void OnUIRefresh()
		{
			base.OnUIRefresh();
			CheckRoomSettings();
			LoadUI(true);
		}

		#endregion

		#region ICustomScrollRectDataSource

		/// <summary>
		/// A null obj means there is no cell to recycle. A reused cell gets its callback, data and
		/// rowNumber reset, so a press reports the row it now shows rather than its old one.
		/// </summary>
		public GameObject GetListItem(int index, int itemType, GameObject obj)
		{
			if(obj == null)
			{
				obj = Instantiate(memberCellView.gameObject);
			}
			UIGroupMemberCellView memberView = obj.GetComponent<UIGroupMemberCellView>();
			memberView.onCellPressed = OnGroupMemberCellPressed;
			memberView.SetData(membersData[index]);
			memberView.rowNumber = index;
			return obj;
		}

		public int GetItemCount()
		{
			return membersData.Count;
		}

		public int GetItemType(int index)
		{
			return CustomScrollRect.ListItemType.NORMAL_CELL;
		}

		#endregion

		public void UpdateConfiguration()
		{
		}

		public void SetData(ELVONORoom room, string title)
		{
			this.title.text = title;
			// Only the id of the passed room is used, and the stored room is re-read from the
			// wrapper.
			this.data = FIZZSDKWrapper.GetRoom(room.RoomId);
		}

		private void Initialize()
		{
			membersData = new List<ELVONOUserInRoom>();
			memberCellView = Utils.LoadPrefabs<UIGroupMemberCellView>("Widgets/Groups/GroupMemberCellView");
			searchView = FIZZUISDK.Instance.SearchView;
		}

		private void Localize()
		{
		}

		private void LoadUI(bool resetScroll = false)
		{
			// For any other room type the add button and the list keep their previous state.
			if(data.Type != ELVONORoomType.RoomTypeUserRoom)
				return;

			addButton.gameObject.SetActive(IsUserRoomOwner());
			membersData = data.MembersList;
			scrollrect.RefreshContent();

			// Show and refresh pass true to jump to row 0, while event-driven reloads keep the
			// scroll position. The count check avoids jumping into an empty list.
			if(resetScroll && membersData.Count > 0)
			{
				scrollrect.GoToListItem(0);
			}
		}

		private bool IsUserRoomOwner() {
			// Requires both conditions, so an owner whose status is not joined gets neither the
			// add button nor the kick action.
			bool isOwner = data.OwnerId.Equals(FIZZSDKWrapper.GetUserId());
			bool isJoined = data.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined;
			return isOwner && isJoined;
		}

		void OnBackButtonPressed()
		{
			// The 0.25 s slide to the right is the shared exit used by the back button and by
			// every event that closes the view.
			UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
			Hide(config);
		}

		void OnAddButtonPressed()
		{
			int memberCount = membersData.Count;
			// Blocks only on exact equality. For example, with UserLimit 10 and 10 members, a
			// toast is shown and the search view does not open.
			if(memberCount == this.data.UserLimit)
			{
				string message = Registry.localization.GetText("Group_MaxMemberLimitReached");
				FIZZUISDK.Instance.ToastView.Show(message);
				return;
			}

			if(searchView != null)
			{
				// Opens the user search in group-invite mode with this room's name and id.
				searchView.Show(this.data.Name, UISearchView.UISearchViewType.UserSearchGroupInviteView, 0, null, false, this.data.RoomId);
			}
		}

		void CheckRoomSettings()
		{
			// Any one of these four states makes the view close itself instead of showing stale
			// members.
			if(this.data.IsDeleted || 
         this.data.UserStatus == ELVONORoomUserStatus.RoomUserStatusLeft ||
         this.data.UserStatus == ELVONORoomUserStatus.RoomUserStatusKicked ||
         this.data.Type != ELVONORoomType.RoomTypeUserRoom)
			{
				OnBackButtonPressed();
			}
		}

		void OnGroupMemberCellPressed(int index, ELVONOUserProfile userProfile)
		{
			// index is the cell's rowNumber into membersData, and userProfile is used only for the
			// menu title.
			ELVONOUserInRoom user = membersData[index];
			List<UIActionMenuItemModel> actions = new List<UIActionMenuItemModel>();
			// Kick is offered only when the viewer is the joined owner, the target is someone else
			// and the target is joined. Pressing one's own row adds no actions, so no menu opens.
			if(IsUserRoomOwner() && 
         !user.ProfileId.Equals(FIZZSDKWrapper.GetUserId()) && 
         user.UserStatus == ELVONORoomUserStatus.RoomUserStatusJoined) {
				actions.Add(new UIActionMenuItemModel() { id = "MemberAction_Kick", 
                                                  text = Registry.localization.GetText("MemberAction_Kick") });
			}

			if(!user.ProfileId.Equals(FIZZSDKWrapper.GetUserId())){
				actions.Add(new UIActionMenuItemModel() { id = "MemberAction_Profile", 
                                                  text = Registry.localization.GetText("Profile") });
			}

      string menuTitle = userProfile == null ? string.Empty : userProfile.Nick;
			if(actions.Count > 0 && FIZZUISDK.Instance.ActionMenu != null)
			{
				// The kick request passes no callback; the list changes when the resulting kick
				// event reaches OnKickUserAction.
				FIZZUISDK.Instance.ActionMenu.Show(menuTitle, actions, (action) => {
          if (action.id.Equals("MemberAction_Kick")) {
            // Kick Member
            FIZZSDKWrapper.KickUserRequest(user.ProfileId, data.RoomId, null);
          } else if (action.id.Equals("MemberAction_Profile")) {
            // Visit profile
            if(FIZZUISDK.Instance.ProfileView != null) {
              FIZZUISDK.Instance.ProfileView.ShowProfile(user.ProfileId);
            }
          }
				});
			}
		}

		#region ELVONOEventListeners

		/// <summary>
		/// Like the action handlers below, this ignores events for other rooms and reloads without
		/// resetting the scroll.
		/// </summary>
		void OnMemberListAvailable(ELVONORoom room)
		{
			if(room.RoomId.Equals(data.RoomId))
				LoadUI();
		}

		void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnUserCanceledRequestAction(IFIZZUserCanceledRequestAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnAppKickedUserAction(IFIZZAppKickedUserAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnJoinRoomRequestAction(IFIZZJoinRequestAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnAppRemovedUserAction(IFIZZAppRemovedUserAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				LoadUI();
			}
		}
		void OnKickUserAction(IFIZZKickUserAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				// If user is kicked out of the room, go back
				if(action.KickedUserId.Equals(FIZZSDKWrapper.GetUserId())){
					OnBackButtonPressed();
				} else {
					LoadUI();
				}
			}
		}
		void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
		{
			if(action.RoomId.Equals(data.RoomId)){
				
				// The viewer's own leave closes the view; someone else's leave only reloads the
				// list.
				if(action.IsSelfAction)
				{
					OnBackButtonPressed();
				} else {
					LoadUI();
				}
			}
		}
		void OnRoomDeleted(ELVONORoom room)
		{
			if(room.RoomId.Equals(data.RoomId)){
				OnBackButtonPressed();
			}
		}

		#endregion
	}
}
