/*
 * Relationship cell for favorite friends; its loading, display and press handling all come from
 * UIRelationshipCell.
 */
using ELVONO.UI.Config;
using ELVONO.UI.Core;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIRelationshipFavoriteFriendUserCell : UIRelationshipCell
    {
        #region Unity Methods

        void Start()
        {
            if (applyConfig)
            {
            }
        }

        #endregion
    }
}
