/*
 * Model of the app removing a user from a room; it adds no fields, so Init reads only the shared
 * action keys.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOAppRemovedUserActionImpl : ELVONOActionImpl, IFIZZAppRemovedUserAction
    {
        public static ELVONOAppRemovedUserActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOAppRemovedUserActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
