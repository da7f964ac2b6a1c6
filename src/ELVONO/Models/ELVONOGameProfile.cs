/*
 * Per-app profile with name, id, online flag and two creation permissions, filled from JSON by
 * ELVONOGameProfileImpl.
 */
using ELVONO.FIZZJSON;
using UnityEngine;

namespace ELVONO.Models
{
    public abstract class ELVONOGameProfile : ELVONOObject
    {
        protected ELVONOGameProfile() { }

        public string AppName { get; protected set; }
        public string AppId { get; protected set; }
        public bool IsOnline { get; protected set; }
        public bool CanCreateUserRooms { get; protected set; }
        public bool CanCreatePrivateChats { get; protected set; }
    };
}
