using System.Collections.Generic;

namespace ELVONO.Models
{
    /// <summary>
    /// One page of a room search: the rooms whose name matched.
    /// </summary>
    public abstract class ELVONORoomSearchResult : ELVONOObject
    {
        protected ELVONORoomSearchResult()
        {
        }

        public List<ELVONOSearchedRoom> Rooms
        {
            get;
            protected set;
        }
    }
}
