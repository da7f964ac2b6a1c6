/*
 * Describes a named list of user ids owned by one user, typed by ELVONORelationshipListType;
 * ELVONORelationshipListImpl fills it from JSON.
 */
using System.Collections.Generic;
using ELVONO.ELVONOEnum;
using UnityEngine;

namespace ELVONO.Models
{
	public abstract class ELVONORelationshipList : ELVONOObject
	{
		protected ELVONORelationshipList()
		{
		}

        public string OwnerId
		{
			get;
			protected set;
		}

		public string Name
		{
			get;
			protected set;
		}

		public ELVONORelationshipListType ListId
		{
			get;
            protected set;
		}

		/// <summary>
		/// The List itself is handed out, so callers can change its contents even though the setter
		/// is protected.
		/// </summary>
		public List<string> Users
		{
			get;
			protected set;
		}
	}
}
