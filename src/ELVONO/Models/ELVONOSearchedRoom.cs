/*
 * A lighter room summary than ELVONORoom: id, name, avatar, type, privacy setting, and both the
 * user limit and the current user count. It has no members or actions.
 */
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    public abstract class ELVONOSearchedRoom : ELVONOObject
    {
        protected ELVONOSearchedRoom()
        {
        }

        public string RoomId
        {
            get;
            protected set;
        }

        public string Name
        {
            get;
            protected set;
        }

        public ELVONOAvatarInfo Avatar
        {
            get;
            protected set;
        }

        public ELVONORoomType Type
        {
            get;
            protected set;
        }

        public int UserLimit
        {
            get;
            protected set;
        }

        /// <summary>
        /// Both counts are kept exactly as parsed; nothing here compares UserCount with UserLimit.
        /// </summary>
        public int UserCount
        {
            get;
            protected set;
        }

        public ELVONORoomPrivacySetting RoomSettings
        {
            get;
            protected set;
        }
    }
}
