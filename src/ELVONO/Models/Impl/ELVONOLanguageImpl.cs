/*
 * Reads language type, name and code from a JSON object and writes only those three keys back. It
 * adds none of the className or objectId keys that the ELVONOObject models add.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
    internal class ELVONOLanguageImpl : ELVONOLanguage
    {
        /// <summary>
        /// KEY VALUE
        /// </summary>
        private const string KEY_NAME = "name";
        private const string KEY_CODE = "code";
        private const string KEY_LANG_TYPE = "langType";
        private const string KEY_META_IDX = "metaIdx";
        /// <summary>
        /// This class inherits no ClassName, so this constant supplies the label passed to the
        /// parser.
        /// </summary>
        private const string ClassName = "ELVONOLanguage";

        private ELVONOLanguageImpl() { }

        public static ELVONOLanguageImpl Create(JSONClass dict)
        {
            ELVONOLanguageImpl result = new ELVONOLanguageImpl();
            result.Init(dict);
            return result;
        }

        /// <summary>
        /// Not an override: the base has no Init, so Create calls this method directly.
        /// </summary>
        protected void Init(JSONClass dict)
        {
            LangType = (ELVONOChatLanguage)FIZZJSONParser.GetInt(dict, KEY_LANG_TYPE, ClassName);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            Code = FIZZJSONParser.GetString(dict, KEY_CODE, ClassName);
        }

        /// <summary>
        /// Also not an override. The output has the same three keys that Init reads.
        /// </summary>
        public JSONClass ToJson()
        {
            JSONClass jsonObj = new JSONClass();
            jsonObj.Add(KEY_LANG_TYPE, new JSONData((int)LangType));
            jsonObj.Add(KEY_NAME, Name);
            jsonObj.Add(KEY_CODE, Code);
            return jsonObj;
        }
    }
}
