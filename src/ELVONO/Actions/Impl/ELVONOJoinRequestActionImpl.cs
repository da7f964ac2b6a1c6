/*
 * Model of a user asking to join a room; Create runs Init, which reads only the shared action
 * keys.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOJoinRequestActionImpl : ELVONOActionImpl, IFIZZJoinRequestAction
    {
        public static ELVONOJoinRequestActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOJoinRequestActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
