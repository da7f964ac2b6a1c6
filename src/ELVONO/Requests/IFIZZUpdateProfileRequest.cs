using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Requests
{
    /// <summary>
    /// A change to the current user's profile; the DidUpdate methods tell which part.
    /// </summary>
    public interface IFIZZUpdateProfileRequest : IFIZZObject
    {
        string UpdatedMood { get; }
        ELVONOPresence UpdatedPresence { get; }
        ELVONOUserPrivacyFlags UpdatedPrivacy { get; }
        string UpdatedNick { get; }
        bool DidUpdateStatus();
        bool DidUpdatePresence();
        bool DidUpdatePrivacy();
        bool DidUpdateNick();
        bool DidUpdateAvatar();
        bool DidUpdateProperty(int property);
    }
}
