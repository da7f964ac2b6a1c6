/*
 * Converts a relationship list between JSON and ELVONORelationshipList. Create runs Init on a new
 * object: base fields first, then the owner id, the list type from its integer, the name, and the
 * users array turned into a list of strings. ToJson writes the same four keys after the base's, so
 * a list can be written and read back under one set of names.
 */
using ELVONO.ELVONOEnum;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONORelationshipListImpl : ELVONORelationshipList
    {
        private const string KEY_OWNER_ID = "ownerId";
        private const string KEY_LIST_ID = "listId";
        private const string KEY_NAME = "name";
        private const string KEY_USERS = "users";

        private ELVONORelationshipListImpl()
        {
        }

        public static ELVONORelationshipListImpl Create(JSONClass dict)
        {
            var result = new ELVONORelationshipListImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            OwnerId = FIZZJSONParser.GetString(dict, KEY_OWNER_ID, ClassName);
            ListId = (ELVONORelationshipListType) FIZZJSONParser.GetInt(dict, KEY_LIST_ID, ClassName);
            Name = FIZZJSONParser.GetString(dict, KEY_NAME, ClassName);
            // Users is replaced wholesale by the converted array, not merged with an earlier list.
            Users = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_USERS, ClassName));
        }

        public override JSONClass ToJson()
        {
            var jsonClass = base.ToJson();
            jsonClass.Add(KEY_OWNER_ID, OwnerId);
            jsonClass.Add(KEY_LIST_ID, new JSONData((int) ListId));
            jsonClass.Add(KEY_NAME, Name);
            jsonClass.Add(KEY_USERS, FIZZJSONParser.ConvertStringListToJsonArray(Users));
            return jsonClass;
        }
    }
}
