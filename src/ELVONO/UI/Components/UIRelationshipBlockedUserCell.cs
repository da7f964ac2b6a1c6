/*
 * A relationship cell for blocked users; when applyConfig is set, Start styles it with the
 * blocked-user cell configuration.
 */
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIRelationshipBlockedUserCell : UIRelationshipCell
    {
        #region Unity Methods

        void Start()
        {
            if (applyConfig)
            {
                UpdateConfiguration(UIConfig.relationshipBlockedUserCellConfig);
            }
        }

        #endregion
        
    }
}
