using ELVONO.Models;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// A user found by a search, as a search row shows him.
    /// </summary>
    public class SearchedUserModel
    {
        public ELVONOUserProfile UserProfile;
    }
}
