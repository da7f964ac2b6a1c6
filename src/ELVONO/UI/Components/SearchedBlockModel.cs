/*
 * Data for one row in the block search list: a searched user plus a blocked flag.
 */
using ELVONO.Models;

namespace ELVONO.UI.Components
{
    public class SearchedBlockModel : SearchedUserModel
    {
        public bool IsBlocked;
    }
}
