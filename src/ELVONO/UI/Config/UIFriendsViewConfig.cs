/*
 * Groups the friends screen settings: the relationship list, the requests list and the add-friend
 * button. The constructor builds all three, and LoadConfigration forwards the object under each
 * present key to the part of the same name, leaving the rest untouched.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Config
{
    public class UIFriendsViewConfig
    {
        public UIRelationshipViewConfig relationshipView;
        public UIRequestsViewConfig requestsView;
        public UIButtonConfig addFriendButton;

        public UIFriendsViewConfig()
        {
            relationshipView = new UIRelationshipViewConfig();
            requestsView = new UIRequestsViewConfig();
            addFriendButton = new UIButtonConfig();
        }

        /// <summary>
        /// A null jsonClass is ignored, and a missing key keeps that part's constructed defaults.
        /// </summary>
        public void LoadConfigration(JSONClass jsonClass)
        {
            if (jsonClass != null)
            {
                if (jsonClass.HasKey("relationshipView"))
                {
                    relationshipView.LoadConfigration(jsonClass["relationshipView"].AsObject);
                }

                if (jsonClass.HasKey("requestsView"))
                {
                    requestsView.LoadConfigration(jsonClass["requestsView"].AsObject);
                }

                if (jsonClass.HasKey("addFriendButton"))
                {
                    addFriendButton.LoadConfigration(jsonClass["addFriendButton"].AsObject);
                }
            }
        }
    }
}
