/*
 * Runs a user search screen in one of two modes chosen at Show: plain user rows that pick users,
 * or group invite rows bound to a room. A submit sends a trimmed search request. Each result event
 * replaces _results with models of the mode's type and rebuilds the scroll list, for which this
 * view is the data source. The submit, back, done and search result listeners exist only between
 * OnUIShow and OnUIHide. Without multiSelect a pick completes the search at once; with it, taps
 * toggle ids in _selected until done hands over a copy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ELVONO.ELVONOEnum;
using ELVONO.Events;
using ELVONO.Models;
using ELVONO.Requests;
using ELVONO.UI.Core;
using ELVONO.UI.Components.Extentions;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The user search: the typed name is searched for, and each user found gets a row. In a user search a tap picks
    /// the user (with multiSelect, done takes every picked user) and the search completes with the picked ids; in a
    /// group invite search each row invites the user to the room, or answers his request.
    /// </summary>
    public class UISearchView : UITransitableComponent, ICustomScrollRectDataSource
    {
        public enum UISearchViewType
        {
            UserSearchView,
            UserSearchGroupInviteView
        }

        [System.Serializable]
        public class SearchCompletedEvent : UnityEvent<List<string>> { }

        [SerializeField] private Text titleLabel;
        [SerializeField] private UISearchInput searchInput;
        [SerializeField] private CustomScrollRect scrollRect;
        [SerializeField] private UISearchUserCellView userCellTemplate;
        [SerializeField] private UISearchGroupInviteCellView groupInviteCellTemplate;
        [SerializeField] private Button backButton;
        [SerializeField] private Button doneButton;

        public SearchCompletedEvent onSearchCompleted = new SearchCompletedEvent();
        public UnityEvent onSearchCanceled = new UnityEvent();

        /// <summary>
        /// Set by a row while its request runs, so that one row acts at a time.
        /// </summary>
        public bool isChildActionInProcess { get; set; }

        private UISearchViewType _type;
        private int _maxSelection;
        private bool _multiSelect;
        private string _roomId;
        /// <summary>
        /// Ids of picked users; Show copies the caller's list so toggling never changes it, and
        /// user rows read it to draw their picked state.
        /// </summary>
        private List<string> _selected = new List<string>();
        /// <summary>
        /// Show clears it whenever it sets the mode, so the stored entries always match _type; in
        /// invite mode GetListItem casts each one to SearchedGroupInviteModel.
        /// </summary>
        private readonly List<SearchedUserModel> _results = new List<SearchedUserModel>();

        /// <summary>
        /// maxSelection bounds a multiSelect pick (0: no bound); selectedUsers are picked already (null: none).
        /// </summary>
        public void Show(string title, UISearchViewType type, int maxSelection, List<string> selectedUsers, bool multiSelect, string roomId)
        {
            _type = type;
            _maxSelection = maxSelection;
            _multiSelect = multiSelect;
            _roomId = roomId;
            _selected = selectedUsers != null ? new List<string>(selectedUsers) : new List<string>();
            _results.Clear();
            titleLabel.text = title;
            // The done button shows only with multiSelect, the one case where a tap does not
            // complete the search.
            doneButton.gameObject.SetActive(multiSelect);
            userCellTemplate.gameObject.SetActive(false);
            groupInviteCellTemplate.gameObject.SetActive(false);
            Show(RouterHistoryMode.pushState, new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right));
            searchInput.ResetText();
            // Rebuilt while _results is still empty, so no rows from an earlier search show.
            scrollRect.RebuildContent();
        }

        public override void OnUIShow()
        {
            base.OnUIShow();
            searchInput.OnSearchSubmit.AddListener(OnSearchSubmit);
            backButton.onClick.AddListener(OnBackButtonPressed);
            doneButton.onClick.AddListener(OnDoneButtonPressed);
            ELVONOEvents.OnSearchUserResult += OnSearchUserResult;
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            searchInput.OnSearchSubmit.RemoveListener(OnSearchSubmit);
            backButton.onClick.RemoveListener(OnBackButtonPressed);
            doneButton.onClick.RemoveListener(OnDoneButtonPressed);
            ELVONOEvents.OnSearchUserResult -= OnSearchUserResult;
        }

        /// <summary>
        /// Brings a group invite row's model up to date with the room: the user's status there and his pending request.
        /// </summary>
        public void GetProcessedModel(int rowNumber, ref SearchedGroupInviteModel model)
        {
            string userId = model.UserProfile.UserId;
            ELVONORoom room = FIZZSDKWrapper.GetRoom(model.RoomId);
            // A missing room or a user who is not a member gives RoomUserStatusNone.
            ELVONOUserInRoom member = room != null ? room.MembersList.Find(m => m.ProfileId == userId) : null;
            model.UserStatus = member != null ? member.UserStatus : ELVONORoomUserStatus.RoomUserStatusNone;
            // Find yields null when no pending request matches the user.
            model.PendingRequest = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList(model.RoomId).Find(r => r.UserId == userId && r.IsRequestPending);
            // A pending request overrides membership, so a user who has one shows as having sent a
            // join request, whatever his member status.
            if (model.PendingRequest != null)
            {
                model.UserStatus = ELVONORoomUserStatus.RoomUserStatusJoinRequestSent;
            }
        }

        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {
            SearchedUserModel model = _results[index];
            if (_type == UISearchViewType.UserSearchGroupInviteView)
            {
                // A recycled row is reused; only a null one is cloned from the invite template.
                obj = obj != null ? obj : Instantiate(groupInviteCellTemplate.gameObject);
                UISearchGroupInviteCellView cell = obj.GetComponent<UISearchGroupInviteCellView>();
                cell.parent = this;
                cell.rowNumber = index;
                cell.SetData((SearchedGroupInviteModel)model);
            }
            else
            {
                obj = obj != null ? obj : Instantiate(userCellTemplate.gameObject);
                UISearchUserCellView cell = obj.GetComponent<UISearchUserCellView>();
                // The row reports this index back through onSelected, and OnUserSelected looks the
                // user up in _results by it.
                cell.rowNumber = index;
                cell.onSelected = OnUserSelected;
                // The picked state is drawn from _selected, so a recycled row shows the right
                // state for its new user.
                cell.SetData(model, _selected.Contains(model.UserProfile.UserId));
            }
            obj.name = "user " + model.UserProfile.Nick;
            return obj;
        }

        public int GetItemCount()
        {
            return _results.Count;
        }

        public int GetItemType(int index)
        {
            return CustomScrollRect.ListItemType.NORMAL_CELL;
        }

        void OnSearchSubmit(string text)
        {
            // Empty or whitespace-only text sends no request, and the old results stay.
            if (!string.IsNullOrEmpty(text) && text.Trim().Length > 0)
            {
                FIZZSDKWrapper.SearchUsersRequest(text.Trim(), null);
            }
        }

        void OnSearchUserResult(ELVONOUserSearchResult result, IFIZZSearchRequest request)
        {
            // Every result event replaces the list, whichever request it answers.
            _results.Clear();
            foreach (ELVONOUserProfile profile in result.Users)
            {
                _results.Add(_type == UISearchViewType.UserSearchGroupInviteView
                    ? new SearchedGroupInviteModel { UserProfile = profile, RoomId = _roomId }
                    : new SearchedUserModel { UserProfile = profile });
            }
            scrollRect.RebuildContent();
        }

        void OnUserSelected(int rowNumber)
        {
            string userId = _results[rowNumber].UserProfile.UserId;
            if (!_multiSelect)
            {
                // Without multiSelect, a tap completes the search at once with just that user.
                Complete(new List<string> { userId });
            }
            else if (_selected.Contains(userId))
            {
                // Tapping a picked user unpicks him, even when the bound has been reached.
                _selected.Remove(userId);
            }
            else if (_maxSelection <= 0 || _selected.Count < _maxSelection)
            {
                _selected.Add(userId);
            }
        }

        void OnDoneButtonPressed()
        {
            // A copy is handed over so listeners do not share _selected.
            Complete(new List<string>(_selected));
        }

        void Complete(List<string> userIds)
        {
            // The view hides before the event fires, the same order the back button uses before
            // onSearchCanceled.
            Hide(new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right));
            onSearchCompleted.Invoke(userIds);
        }

        void OnBackButtonPressed()
        {
            Hide(new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right));
            onSearchCanceled.Invoke();
        }
    }
}
