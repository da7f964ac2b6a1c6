/*
 * Holds the nick, user id and avatar of a user. Outside code can only read them; derived classes
 * such as ELVONOInvitedByUserImpl fill them from JSON.
 */
using ELVONO.Models;

namespace ELVONO.Models
{
    public abstract class ELVONOInvitedByUser : ELVONOObject
    {
        protected ELVONOInvitedByUser()
        {
        }

        public ELVONOAvatarInfo Avatar
        {
            get;
            protected set;
        }

        public string UserId
        {
            get;
            protected set;
        }

        public string Nick
        {
            get;
            protected set;
        }
    }
}
