using UnityEngine;
using UnityEngine.UI;
using ELVONO.ELVONOEnum;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// The screen of the users the player blocked (user settings' block list), a relationship list of that type.
    /// </summary>
    public class UIBlockedUsersView : UITransitableComponent
    {
        [SerializeField] private UIRelationshipView relationshipView;
        [SerializeField] private Button backButton;

        public override void OnUIShow()
        {
            base.OnUIShow();
            backButton.onClick.AddListener(OnBackButtonPressed);
            relationshipView.SetRelationshipType(ELVONORelationshipListType.RelationshipListTypeBlocked);
        }

        public override void OnUIHide()
        {
            base.OnUIHide();
            backButton.onClick.RemoveListener(OnBackButtonPressed);
        }

        void OnBackButtonPressed()
        {
            Hide(new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right));
        }
    }
}
