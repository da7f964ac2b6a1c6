/*
 * Builds a room search page from a JSON dictionary: Create constructs the object and runs Init,
 * which fills Rooms with one ELVONOSearchedRoomImpl per entry of the "rooms" array, kept in array
 * order.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Utils;

namespace ELVONO.Models.Impl
{
    internal class ELVONORoomSearchResultImpl : ELVONORoomSearchResult
    {
        private const string KEY_ROOMS = "rooms";

        private ELVONORoomSearchResultImpl()
        {
        }

        public static ELVONORoomSearchResultImpl Create(JSONClass dict)
        {
            var result = new ELVONORoomSearchResultImpl();
            result.Init(dict);
            return result;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            // A new list is made on each Init, so an empty "rooms" array leaves Rooms empty.
            Rooms = new List<ELVONOSearchedRoom>();
            foreach (JSONClass item in FIZZJSONParser.GetJSONArray(dict, KEY_ROOMS, ClassName))
            {
                Rooms.Add(ELVONOSearchedRoomImpl.Create(item));
            }
        }
    }
}
