/*
 * Public view of a user profile: nick, id, mood, avatar, an update stamp kept as a raw string, and
 * privilege and anonymity flags. Internal setters let any code in the assembly update a profile in
 * place.
 */
using ELVONO.ELVONOEnum;
namespace ELVONO.Models
{
	public abstract class ELVONOUserProfile : ELVONOObject
	{
		protected ELVONOUserProfile()
		{
		}

		public string Nick
		{
			get;
			internal set;
		}

		public string UserId
		{
			get;
			internal set;
		}

		public string Updated
		{
			get;
			internal set;
		}

		public string UserMood
		{
			get;
			internal set;
		}

		public bool IsPrivileged
		{
			get;
			internal set;
		}

		public bool IsAnonymous
		{
			get;
			internal set;
		}

        public ELVONOAvatarInfo Avatar
        {
            get;
            internal set;
        }
    }
}
