using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A room action to send (message, custom data, sticker, kick, leave, invite, settings, translation).
    /// </summary>
    public interface IFIZZActionRequest : IFIZZObject
    {

    }
}
