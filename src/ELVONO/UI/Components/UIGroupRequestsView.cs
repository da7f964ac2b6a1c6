/*
 * Slide-in screen for a room's pending join requests. ShowRequests stores the room id and pushes
 * the view with a 0.25 s slide, and every show or refresh passes that id to the embedded requests
 * view.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
	public class UIGroupRequestsView : UITransitableComponent
	{
		[SerializeField]
		private Image topBarBg;
		[SerializeField]
		private Text titleLabel;
		[SerializeField]
		private Button backButton;
		[SerializeField]
		private UIRequestsView requestsView;

		/// <summary>
		/// Must be set by ShowRequests before the view shows, because LoadUI passes it on
		/// unchecked.
		/// </summary>
		string roomId;

		#region UIBaseComponent

		public override void OnUIShow()
		{
			base.OnUIShow();
			LoadUI();
		}

		public override void OnUIEnable()
		{
			base.OnUIEnable();
			backButton.onClick.AddListener(OnBackButtonPressed);
		}

		public override void OnUIDisable()
		{
			base.OnUIDisable();
			backButton.onClick.RemoveListener(OnBackButtonPressed);
		}

		public override void OnUIRefresh()
		{
			base.OnUIRefresh();
			LoadUI();
		}

		#endregion

		public void ShowRequests(string roomId)
		{
			this.roomId = roomId;
			UITransitionSlideIn.Config config = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
			// pushState records the view in the router history, and the back button undoes it with
			// the matching slide-out.
			Show(RouterHistoryMode.pushState, config);
		}

		private void LoadUI()
		{
			requestsView.ShowPendingRoomRequests(roomId);
		}

		void OnBackButtonPressed()
		{
			UITransitionSlideOut.Config config = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
			Hide(config);
		}
	}
}
