namespace ELVONO.Models
{
    /// <summary>
    /// Anything the SDK builds from the native side's JSON; ObjectId identifies it there.
    /// </summary>
    public interface IFIZZObject
    {
        string ObjectId { get; }
    }
}
