/*
 * No values are written, so members count up from 0 in order: RelationshipListTypeFriends is 0 and
 * RelationshipListTypeFollowers is 7.
 */
namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// The current user's relationship lists.
    /// </summary>
    public enum ELVONORelationshipListType
    {
        RelationshipListTypeFriends,
        RelationshipListTypeFavFriends,
        RelationshipListTypeBlocked,
        RelationshipListTypeSentFriendRequests,
        RelationshipListTypeRecievedFriendRequests,
        RelationshipListTypeRejectedByOthers,
        RelationshipListTypeFollowing,
        RelationshipListTypeFollowers
    }
}
