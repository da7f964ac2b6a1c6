/*
 * Relationship cell for friends; when applyConfig is set, Start styles it with the friend-user
 * cell configuration.
 */
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIRelationshipFriendUserCell : UIRelationshipCell
    {
        #region Unity Methods

        void Start()
        {
            if (applyConfig)
            {
                UpdateConfiguration(UIConfig.relationshipFriendUserCellConfig);
            }
        }

        #endregion
    }
}
