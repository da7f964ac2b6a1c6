/*
 * Reads and writes a relationship-list change as JSON. Create makes the object and runs Init. Init
 * takes the base fields, casts the integer listId to ELVONORelationshipListType, and turns the
 * addedUsers and removedUsers arrays into string lists. ToJson reverses each step under the same
 * keys.
 */
using ELVONO.FIZZJSON;
using ELVONO.Utils;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models.Impl
{
	internal class ELVONORelationshipListChangeImpl : ELVONORelationshipListChange
	{
        private const string KEY_LIST_ID = "listId";
        private const string KEY_ADDED_USERS = "addedUsers";
        private const string KEY_REMOVED_USERS = "removedUsers";

		private ELVONORelationshipListChangeImpl()
		{
		}

		public static ELVONORelationshipListChangeImpl Create(JSONClass dict)
		{
			var result = new ELVONORelationshipListChangeImpl();
			result.Init(dict);
			return result;
		}

		protected override void Init(JSONClass dict)
		{
			base.Init(dict);
			ListId = (ELVONORelationshipListType) FIZZJSONParser.GetInt(dict, KEY_LIST_ID, ClassName);
			// Each array is fetched with GetJSONArray and then converted; whatever the conversion
			// returns becomes the property as is.
			AddedUsers = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_ADDED_USERS, ClassName));
            RemovedUsers = FIZZJSONParser.ConvertJsonArrayToStringArrayList(FIZZJSONParser.GetJSONArray(dict, KEY_REMOVED_USERS, ClassName));
		}

		public override JSONClass ToJson()
		{
			var jsonClass = base.ToJson();
			// ListId goes out as its integer value, matching the GetInt cast in Init.
			jsonClass.Add(KEY_LIST_ID, new JSONData((int)ListId));
			jsonClass.Add(KEY_ADDED_USERS, FIZZJSONParser.ConvertStringListToJsonArray(AddedUsers));
			jsonClass.Add(KEY_REMOVED_USERS, FIZZJSONParser.ConvertStringListToJsonArray(RemovedUsers));
			return jsonClass;
		}
	}
}
