namespace ELVONO.Actions
{
    /// <summary>
    /// The app's own data, sent as a room action (e.g. a game challenge).
    /// </summary>
    public interface IFIZZCustomAction : IFIZZAction
    {
        string Data { get; }
    }
}
