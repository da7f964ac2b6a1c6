/*
 * Holds a user's id, nick and the way they joined a room; ELVONORoomUserDataImpl fills it from
 * JSON.
 */
using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
	public abstract class ELVONORoomUserData : ELVONOObject
	{
		protected ELVONORoomUserData()
		{
		}

		public string UserId
		{
			get;
			protected set;
		}

		public string UserNick
		{
			get;
			protected set;
		}

		public ELVONORoomJoinMethod JoinMethod
		{
			get;
			protected set;
		}
	}
}
