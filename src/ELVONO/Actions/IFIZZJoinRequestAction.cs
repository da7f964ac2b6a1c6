namespace ELVONO.Actions
{
    /// <summary>
    /// UserId asked to join the room.
    /// </summary>
    public interface IFIZZJoinRequestAction : IFIZZAction
    {
    }
}
