/*
 * Data for one row in the friend search list: a searched user plus relationship fields.
 */
using ELVONO.Models;
using ELVONO.ELVONOEnum;

namespace ELVONO.UI.Components
{
    public class SearchedFriendModel : SearchedUserModel
    {
        public bool IsInAnyRelationship;
        public ELVONORelationshipListType Relationship;
    }
}
