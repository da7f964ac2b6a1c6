using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A request for the profiles of some users; they arrive through OnProfilesFetched.
    /// </summary>
    public interface IFIZZFetchUserProfilesRequest : IFIZZObject
    {

    }
}
