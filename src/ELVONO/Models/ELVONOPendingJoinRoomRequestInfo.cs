/*
 * Records whether a user's request to join a room is pending; internal setters let any code in the
 * assembly change it.
 */
namespace ELVONO.Models
{
	public abstract class ELVONOPendingJoinRoomRequestInfo : ELVONOObject
	{
		protected ELVONOPendingJoinRoomRequestInfo()
		{
		}

		public bool IsRequestPending
		{
			get;
			internal set;
		}

		public string RoomId
		{
			get;
			internal set;
		}

		public string UserId
		{
			get;
			internal set;
		}

	}
}
