/*
 * Model of a user updating their profile; it reads only the shared action keys and carries no
 * profile fields.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOUpdateProfileActionImpl : ELVONOActionImpl, IFIZZUpdateProfileAction
    {
        public static ELVONOUpdateProfileActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOUpdateProfileActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
