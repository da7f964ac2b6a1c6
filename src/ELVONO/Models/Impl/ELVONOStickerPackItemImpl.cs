/*
 * Turns one sticker pack's JSON dictionary into an IFIZZStickerPackItem: Create constructs it and
 * runs Init, which reads the pack id from "itemId" and the SD and HD title images from
 * "sdTitleImages" and "hdTitleImages", each array converted to a list of strings.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOStickerPackItemImpl : ELVONOObject, IFIZZStickerPackItem
    {
        private const string KEY_ITEM_ID = "itemId";
        private const string KEY_SD_TITLE_IMAGES = "sdTitleImages";
        private const string KEY_HD_TITLE_IMAGES = "hdTitleImages";

        private ELVONOStickerPackItemImpl()
        {
        }

        public string ItemId { get; private set; }
        public List<string> SDTitleImages { get; private set; }
        public List<string> HDTitleImages { get; private set; }

        public static ELVONOStickerPackItemImpl Create(JSONClass dict)
        {
            var pack = new ELVONOStickerPackItemImpl();
            pack.Init(dict);
            return pack;
        }

        protected override void Init(JSONClass dict)
        {
            // The base part of the dictionary is read first, then the pack's own keys; the setters
            // are private, so these three values are set only here.
            base.Init(dict);
            ItemId = FIZZJSONParser.GetString(dict, KEY_ITEM_ID, ClassName);
            SDTitleImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_SD_TITLE_IMAGES, ClassName));
            HDTitleImages = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_HD_TITLE_IMAGES, ClassName));
        }
    }
}
