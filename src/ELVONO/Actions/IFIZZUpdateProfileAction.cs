namespace ELVONO.Actions
{
    /// <summary>
    /// UserId changed their profile.
    /// </summary>
    public interface IFIZZUpdateProfileAction : IFIZZAction
    {
    }
}
