namespace ELVONO.Actions
{
    /// <summary>
    /// A sticker sent to the room.
    /// </summary>
    public interface IFIZZStickerAction : IFIZZAction
    {
        string StickerId { get; }
    }
}
