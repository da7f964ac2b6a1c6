/*
 * Model of a user declining a room invite; it adds no fields, so Create fills only the shared
 * action keys.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOUserRejectedInviteActionImpl : ELVONOActionImpl, IFIZZUserRejectedInviteAction
    {
        public static ELVONOUserRejectedInviteActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOUserRejectedInviteActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
