/*
 * Model of a user being invited to a room: Create builds it and runs Init, which reads the shared
 * action keys, then the id under invitedUserId into InvitedUserId.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONORoomInviteActionImpl : ELVONOActionImpl, IFIZZRoomInviteAction
    {
        private const string KEY = "invitedUserId";

        public string InvitedUserId { get; private set; }

        public static ELVONORoomInviteActionImpl Create(JSONClass dict)
        {
            var action = new ELVONORoomInviteActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            InvitedUserId = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
