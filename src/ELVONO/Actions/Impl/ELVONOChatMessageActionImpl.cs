/*
 * Model of a chat message sent in a room: Create builds it and runs Init, which reads the shared
 * action keys first and then the message text into Message.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOChatMessageActionImpl : ELVONOActionImpl, IFIZZChatMessageAction
    {
        private const string KEY = "message";

        public string Message { get; private set; }

        public static ELVONOChatMessageActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOChatMessageActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            Message = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
