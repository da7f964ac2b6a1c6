/*
 * Model of a sticker sent in a room: Init reads the shared action keys, then the string under
 * stickerId into StickerId; no other sticker data is read.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOStickerActionImpl : ELVONOActionImpl, IFIZZStickerAction
    {
        private const string KEY = "stickerId";

        public string StickerId { get; private set; }

        public static ELVONOStickerActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOStickerActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            StickerId = FIZZJSONParser.GetString(dict, KEY, ClassName);
        }
    }
}
