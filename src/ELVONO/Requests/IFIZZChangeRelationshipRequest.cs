using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A change to the relationship with one user (friend request, block, follow ...).
    /// </summary>
    public interface IFIZZChangeRelationshipRequest : IFIZZObject
    {

    }
}
