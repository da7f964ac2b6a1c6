/*
 * Maps an ELVONOProfile to and from JSON: id, update stamp, first and last name, email, language,
 * date of birth and gender. Create builds the object and runs Init, which reads the base's fields
 * first and then each key in turn. ToJson mirrors this, adding the same eight keys to the base's
 * output.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOProfileImpl : ELVONOProfile
    {
        private const string KEY_ELVONO_ID = "elvonoId";
        private const string KEY_UPDATED = "updated";
        private const string KEY_FIRST_NAME = "firstName";
        private const string KEY_LAST_NAME = "lastName";
        private const string KEY_EMAIL = "email";
        private const string KEY_LANGUAGE = "language";
        private const string KEY_GENDER = "gender";
        /// <summary>
        /// Date of birth is read and written as a plain string; no date parsing happens here.
        /// </summary>
        private const string KEY_DOB = "dateOfBirth";

        private ELVONOProfileImpl()
        {
        }

        public static ELVONOProfileImpl Create(JSONClass dict)
        {
            var result = new ELVONOProfileImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            ElvonoId = FIZZJSONParser.GetString(dict, KEY_ELVONO_ID, ClassName);
            Updated = FIZZJSONParser.GetString(dict, KEY_UPDATED, ClassName);
            FirstName = FIZZJSONParser.GetString(dict, KEY_FIRST_NAME, ClassName);
            LastName = FIZZJSONParser.GetString(dict, KEY_LAST_NAME, ClassName);
            Email = FIZZJSONParser.GetString(dict, KEY_EMAIL, ClassName);
            Language = FIZZJSONParser.GetString(dict, KEY_LANGUAGE, ClassName);
            DateOfBirth = FIZZJSONParser.GetString(dict, KEY_DOB, ClassName);
            // Gender arrives as an integer and is cast straight to ELVONOUserGender; an integer
            // with no named member still casts without error.
            Gender = (ELVONOUserGender)FIZZJSONParser.GetInt(dict, KEY_GENDER, ClassName);
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();
            jsonClass.Add(KEY_ELVONO_ID, ElvonoId);
            jsonClass.Add(KEY_UPDATED, Updated);
            jsonClass.Add(KEY_FIRST_NAME, FirstName);
            jsonClass.Add(KEY_LAST_NAME, LastName);
            jsonClass.Add(KEY_EMAIL, Email);
            jsonClass.Add(KEY_LANGUAGE, Language);
            jsonClass.Add(KEY_DOB, DateOfBirth);
            // Written back as the enum's integer value, so Init can cast it again on the next
            // read.
            jsonClass.Add(KEY_GENDER, new JSONData((int) Gender));
            return jsonClass;
        }
    }
}
