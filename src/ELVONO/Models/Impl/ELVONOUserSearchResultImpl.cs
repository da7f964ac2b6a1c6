/*
 * Builds a user search page from a JSON dictionary: Create constructs the object and runs Init,
 * which fills Users with one ELVONOUserProfileImpl per entry of the "users" array, kept in array
 * order.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONOUserSearchResultImpl : ELVONOUserSearchResult
    {
        private const string KEY_USERS = "users";

        private ELVONOUserSearchResultImpl()
        {
        }

        public static ELVONOUserSearchResultImpl Create(JSONClass dict)
        {
            var result = new ELVONOUserSearchResultImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // A new list is made on each Init, so an empty "users" array leaves Users empty.
            Users = new List<ELVONOUserProfile>();
            foreach (JSONClass item in FIZZJSONParser.GetJSONArray(dict, KEY_USERS, ClassName))
            {
                Users.Add(ELVONOUserProfileImpl.Create(item));
            }
        }
    }
}
