namespace ELVONO.UI.Core
{
    /// <summary>
    /// How a shown screen enters the chat window's history: pushState puts it on top, and hiding it brings back the one below.
    /// </summary>
    public enum RouterHistoryMode
    {
        pushState
    }
}
