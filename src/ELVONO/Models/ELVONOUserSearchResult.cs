using System.Collections.Generic;

namespace ELVONO.Models
{
    /// <summary>
    /// One page of a user search: the profiles whose nick matched.
    /// </summary>
    public abstract class ELVONOUserSearchResult : ELVONOObject
    {
        protected ELVONOUserSearchResult()
        {
        }

        public List<ELVONOUserProfile> Users
        {
            get;
            protected set;
        }
    }
}
