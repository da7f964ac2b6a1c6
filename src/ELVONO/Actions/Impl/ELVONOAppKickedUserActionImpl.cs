using ELVONO.FIZZJSON;

namespace ELVONO.Actions.Impl
{
    /// <summary>
    /// Carries the same keys as a moderator's kick.
    /// </summary>
    internal class ELVONOAppKickedUserActionImpl : ELVONOKickUserActionImpl, IFIZZAppKickedUserAction
    {
        public static new ELVONOAppKickedUserActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOAppKickedUserActionImpl();
            action.Init(dict);
            return action;
        }
    }
}
