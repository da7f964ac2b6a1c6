namespace ELVONO.Actions
{
    /// <summary>
    /// A chat message.
    /// </summary>
    public interface IFIZZChatMessageAction : IFIZZAction
    {
        string Message { get; }
    }
}
