/*
 * Builds ELVONOError from a JSON object through Create and Init, logging the raw input first, and
 * writes the code and message back out.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using UnityEngine;

namespace ELVONO.Models.Impl
{ 
    internal class ELVONOErrorImpl : ELVONOError
    {
        private const string KEY_ERROR_CODE = "errorCode";
        private const string KEY_ERROR_MSG = "errorMessage";
        private ELVONOErrorImpl() { }

        public static ELVONOErrorImpl Create(JSONClass dict)
        {
            ELVONOErrorImpl result = new ELVONOErrorImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            // Logs every incoming error dict to Unity's console before any field is read.
            Debug.Log("ELVONOErrorImpl: " + dict.ToString());
            base.Init(dict);

            // The int is cast without a range check, so a code outside the enum's members is kept
            // as its raw number.
            ErrorCode = (ELVONOEnum.ELVONOErrorCode)FIZZJSONParser.GetInt(dict, KEY_ERROR_CODE, ClassName);
            ErrorMessage = FIZZJSONParser.GetString(dict, KEY_ERROR_MSG, ClassName);
        }

        public override JSONClass ToJson()
        {
            JSONClass jsonObj = base.ToJson();
            jsonObj.Add(KEY_ERROR_CODE, new JSONData((int)ErrorCode));
            jsonObj.Add(KEY_ERROR_MSG, ErrorMessage);
            return jsonObj;
        }
    }
}
