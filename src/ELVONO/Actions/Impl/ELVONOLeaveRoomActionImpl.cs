/*
 * Model of a user leaving a room; Init adds nothing, so only the shared action keys are read.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOLeaveRoomActionImpl : ELVONOActionImpl, IFIZZLeaveRoomAction
    {
        public static ELVONOLeaveRoomActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOLeaveRoomActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
