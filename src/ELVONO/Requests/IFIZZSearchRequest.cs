using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A search; processing it again gives the next page.
    /// </summary>
    public interface IFIZZSearchRequest : IFIZZObject
    {

    }
}
