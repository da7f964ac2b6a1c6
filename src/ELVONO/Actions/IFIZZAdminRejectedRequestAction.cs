namespace ELVONO.Actions
{
    /// <summary>
    /// A moderator turned down RejectedUserId's join request.
    /// </summary>
    public interface IFIZZAdminRejectedRequestAction : IFIZZAction
    {
        string RejectedUserId { get; }
    }
}
