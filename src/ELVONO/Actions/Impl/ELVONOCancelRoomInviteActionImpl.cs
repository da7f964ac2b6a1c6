/*
 * Model of a room invite being withdrawn: Create builds it and calls Init, which reads the shared
 * action keys first and then the id stored under inviteUserId into InviteUserId.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOCancelRoomInviteActionImpl : ELVONOActionImpl, IFIZZCancelRoomInviteAction
    {
        private const string KEY = "inviteUserId";

        public string InviteUserId { get; private set; }

        public static ELVONOCancelRoomInviteActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOCancelRoomInviteActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            InviteUserId = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
