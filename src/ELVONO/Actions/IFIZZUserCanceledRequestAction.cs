namespace ELVONO.Actions
{
    /// <summary>
    /// UserId withdrew their join request.
    /// </summary>
    public interface IFIZZUserCanceledRequestAction : IFIZZAction
    {
    }
}
