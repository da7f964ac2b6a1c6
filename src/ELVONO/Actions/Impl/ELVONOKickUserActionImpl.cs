/*
 * Model of a kick from a room: Init reads the shared action keys, then the id under kickedUserId.
 * The app-kick model derives from this class and so reads the same keys.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOKickUserActionImpl : ELVONOActionImpl, IFIZZKickUserAction
    {
        private const string KEY = "kickedUserId";

        public string KickedUserId { get; private set; }

        public static ELVONOKickUserActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOKickUserActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            KickedUserId = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
