/*
 * Model of a user withdrawing a join request; Init is inherited, so only the shared action keys
 * are read.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOUserCanceledRequestActionImpl : ELVONOActionImpl, IFIZZUserCanceledRequestAction
    {
        public static ELVONOUserCanceledRequestActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOUserCanceledRequestActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
