/*
 * Describes one change to a relationship list: the user ids added and the user ids removed, for
 * the list identified by ListId.
 */
using System.Collections.Generic;
using ELVONO.ELVONOEnum;
using UnityEngine;

namespace ELVONO.Models
{
	public abstract class ELVONORelationshipListChange : ELVONOObject
	{
		protected ELVONORelationshipListChange()
		{
		}

		public ELVONORelationshipListType ListId
		{
            get;
            protected set;
		}

		public List<string> AddedUsers
		{
			get;
            protected set;
		}

		public List<string> RemovedUsers
		{
			get;
            protected set;
		}
	}
}
