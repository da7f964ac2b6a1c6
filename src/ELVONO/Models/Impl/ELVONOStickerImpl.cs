/*
 * Turns one sticker's JSON dictionary into an IFIZZSticker: Create constructs it and runs Init,
 * which reads the id from "stickerId" and the SD and HD image addresses from the "sdImages" and
 * "hdImages" arrays, each converted to a list of strings.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOStickerImpl : ELVONOObject, IFIZZSticker
    {
        private const string KEY_STICKER_ID = "stickerId";
        private const string KEY_SD_IMAGES = "sdImages";
        private const string KEY_HD_IMAGES = "hdImages";

        /// <summary>
        /// Private, so every instance comes from Create and has had Init run before it is handed
        /// out.
        /// </summary>
        private ELVONOStickerImpl()
        {
        }

        public string StickerId { get; private set; }
        public List<string> SDImages { get; private set; }
        public List<string> HDImages { get; private set; }

        public static ELVONOStickerImpl Create(JSONClass dict)
        {
            var sticker = new ELVONOStickerImpl();
            sticker.Init(dict);
            return sticker;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            StickerId = FIZZJSONParser.GetString(dict, KEY_STICKER_ID, ClassName);
            SDImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_SD_IMAGES, ClassName));
            HDImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_HD_IMAGES, ClassName));
        }
    }
}
