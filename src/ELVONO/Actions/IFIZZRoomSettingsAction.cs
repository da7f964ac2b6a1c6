using ELVONO.ELVONOEnum;
using ELVONO.Models;

namespace ELVONO.Actions
{
    /// <summary>
    /// A moderator changed the room's settings; the DidUpdate methods tell which. UserLimit is
    /// the new limit as text.
    /// </summary>
    public interface IFIZZRoomSettingsAction : IFIZZAction
    {
        string Name { get; }
        ELVONOAvatarInfo Avatar { get; }
        string UserLimit { get; }
        ELVONORoomPrivacySetting RoomSettings { get; }
        bool DidUpdateName();
        bool DidUpdateAvatar();
        bool DidUpdatePassword();
        bool DidUpdateRoomSettings();
        bool DidUpdateUserLimit();
    }
}
