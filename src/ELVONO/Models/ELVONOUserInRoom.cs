/*
 * One member entry of a room: a profile id plus that member's status and role. ELVONORoomImpl's
 * MembersList returns a list of these.
 */
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    public abstract class ELVONOUserInRoom : ELVONOObject
    {
        protected ELVONOUserInRoom()
        {
        }

        public string ProfileId
        {
            get;
            protected set;
        }

        public ELVONORoomUserStatus UserStatus
        {
            get;
            protected set;
        }

        public ELVONORoomUserRole UserRole
        {
            get;
            protected set;
        }
    }
}
