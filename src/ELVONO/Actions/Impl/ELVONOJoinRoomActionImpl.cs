/*
 * Model of users joining a room: Init reads the shared action keys, then builds AddedUsers from
 * the addedUsers array. It makes one ELVONORoomUserDataImpl for each element, in array order.
 */
using System.Collections.Generic;
using ELVONO.FIZZJSON;
using ELVONO.Models;
using ELVONO.Models.Impl;
using ELVONO.Utils;

namespace ELVONO.Actions.Impl
{
    internal class ELVONOJoinRoomActionImpl : ELVONOActionImpl, IFIZZJoinRoomAction
    {
        private const string KEY_ADDED_USERS = "addedUsers";

        public List<ELVONORoomUserData> AddedUsers { get; private set; }

        public static ELVONOJoinRoomActionImpl Create(JSONClass dict)
        {
            var action = new ELVONOJoinRoomActionImpl();
            action.Init(dict);
            return action;
        }

        protected override void Init(JSONClass dict)
        {
            base.Init(dict);
            AddedUsers = new List<ELVONORoomUserData>();
            // The foreach casts every element to JSONClass, so an element that is another kind of
            // node throws InvalidCastException.
            foreach (JSONClass item in FIZZJSONParser.GetJSONArray(dict, KEY_ADDED_USERS, ClassName))
            {
                AddedUsers.Add(ELVONORoomUserDataImpl.Create(item));
            }
        }
    }
}
