namespace ELVONO.UI.Components
{
    /// <summary>
    /// The orders ELVONORoomComparer sorts rooms in.
    /// </summary>
    public enum ELVONORoomCompare
    {
        ELVONORoomCompareByActivity,
        ELVONORoomCompareByOrder
    }
}
