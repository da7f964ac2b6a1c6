/*
 * Keeps one chat-window root object alive across scene loads and hands the screens and popups
 * wired to it in the Inspector to the rest of the UI through read-only properties. Awake makes the
 * first instance the static Instance and destroys any later copy. LaunchElvono pushes the main
 * screen onto the router history, and Close hides screens from the top down until none is left,
 * then raises onElvonoClose.
 */
using UnityEngine;
using UnityEngine.Events;
using ELVONO.UI.Components;
using ELVONO.UI.Core;

namespace ELVONO
{
    /// <summary>
    /// The chat window's root, kept across scenes: it holds the window's screens and popups, LaunchElvono opens the
    /// window on its main screen, and Close takes every screen down and tells onElvonoClose.
    /// </summary>
    public class FIZZUISDK : MonoBehaviour
    {
        /// <summary>
        /// Set only in Awake, so it stays null until the first instance has woken.
        /// </summary>
        public static FIZZUISDK Instance { get; private set; }

        /// <summary>
        /// Created with the field, so the Invoke in Close works even when nothing subscribed in the
        /// Inspector.
        /// </summary>
        public UnityEvent onElvonoClose = new UnityEvent();

        [SerializeField] private UITransitableComponent mainView;
        [SerializeField] private UIGroupChatView groupChatView;
        [SerializeField] private UIProfile profileView;
        [SerializeField] private UIUserSettingsView userSettingsView;
        [SerializeField] private UIBlockedUsersView blockedUsersView;
        [SerializeField] private UISearchView searchView;
        [SerializeField] private UIAvatarSelectionView avatarSelectionView;
        [SerializeField] private UIGroupSettingsView groupSettingsView;
        [SerializeField] private UIGroupMembersView groupMembersView;
        [SerializeField] private UIGroupPasswordView groupPasswordView;
        [SerializeField] private UIGroupRequestsView groupRequestsView;
        [SerializeField] private UIAlertView alertView;
        [SerializeField] private UIToastView toastView;
        [SerializeField] private UIActionMenu actionMenu;
        [SerializeField] private UICanvasScaler canvasScaler;

        public UIGroupChatView GroupChatView { get { return groupChatView; } }
        public UIProfile ProfileView { get { return profileView; } }
        public UIUserSettingsView UserSettingsView { get { return userSettingsView; } }
        public UIBlockedUsersView BlockedUsersView { get { return blockedUsersView; } }
        public UISearchView SearchView { get { return searchView; } }
        public UIAvatarSelectionView AvatarSelectionView { get { return avatarSelectionView; } }
        public UIGroupSettingsView GroupSettingsView { get { return groupSettingsView; } }
        public UIGroupMembersView GroupMembersView { get { return groupMembersView; } }
        public UIGroupPasswordView GroupPasswordView { get { return groupPasswordView; } }
        public UIGroupRequestsView GroupRequestsView { get { return groupRequestsView; } }
        public UIAlertView AlertView { get { return alertView; } }
        public UIToastView ToastView { get { return toastView; } }
        public UIActionMenu ActionMenu { get { return actionMenu; } }
        public UICanvasScaler CanvasScaler { get { return canvasScaler; } }

        void Awake()
        {
            // A second copy, such as one in a scene loaded later, destroys its whole GameObject
            // and returns before touching Instance, so its serialized views never replace the
            // first instance's.
            if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void LaunchElvono()
        {
            mainView.Show(RouterHistoryMode.pushState, null);
        }

        public void Close()
        {
            // Top is read again after each Hide, so the loop relies on Hide taking that screen off
            // the top right away; screens are closed from the top of the stack downward.
            for (UITransitableComponent screen = UITransitableComponent.Top; screen != null; screen = UITransitableComponent.Top)
            {
                screen.Hide(null);
            }
            // Raised only after Hide has been called on every screen that was on the stack.
            onElvonoClose.Invoke();
        }
    }
}
