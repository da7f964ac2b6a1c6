/*
 * Base model of a chat room: identity, owner, limits, flags, privacy setting, role, status and
 * inviter. Members, actions, the latest action and the unread flag are abstract, so a derived
 * class decides where they come from. ELVONORoomImpl does not store them; it looks them up by
 * RoomId on each read, and sends Purge to the same store.
 */
using System.Collections.Generic;
using ELVONO.Actions;
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
	public abstract class ELVONORoom : ELVONOObject
	{
		protected ELVONORoom()
		{
		}

        public abstract List<ELVONOUserInRoom> MembersList { get; }
        public abstract List<IFIZZAction> ActionList { get; }
        public abstract IFIZZAction LatestAction { get; }
        public abstract bool IsUnreadActionsExist { get; }
        public int UserLimit
		{
			get;
            protected set;
		}

		public bool IsMute
		{
			get;
			protected set;
		}

		public bool IsEnabled
		{
			get;
			protected set;
		}

		public bool IsDeleted
		{
            get;
            protected set;
		}

		public string Name
		{
			get;
			protected set;
		}

		public string RoomId
		{
            get;
            protected set;
		}

		public string OwnerId
		{
			get;
			protected set;
		}

		public ELVONORoomType Type
		{
			get;
			protected set;
		}

		public ELVONOAvatarInfo Avatar
		{
			get;
			protected set;
		}

		/// <summary>
		/// These are single room-level values, separate from the per-member UserRole and UserStatus
		/// held in each ELVONOUserInRoom.
		/// </summary>
		public ELVONORoomUserRole UserRole
		{
			get;
			protected set;
		}

		public ELVONOInvitedByUser InvitedBy
		{
			get;
			protected set;
		}

		public ELVONORoomUserStatus UserStatus
		{
			get;
			protected set;
		}

		public ELVONORoomPrivacySetting RoomSettings
		{
			get;
			protected set;
		}

        public abstract void Purge();
    }
}
