using System.Collections.Generic;
using ELVONO.Models;

namespace ELVONO.Actions
{
    /// <summary>
    /// Users came into the room.
    /// </summary>
    public interface IFIZZJoinRoomAction : IFIZZAction
    {
        List<ELVONORoomUserData> AddedUsers { get; }
    }
}
