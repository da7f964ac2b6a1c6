namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// What a search looks for: public rooms by name, or users by nick.
    /// </summary>
    public enum ELVONOSearchType
    {
        SearchTypePublic,
        SearchTypeFriend
    }
}
