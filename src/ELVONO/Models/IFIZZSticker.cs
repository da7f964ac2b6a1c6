using System.Collections.Generic;

namespace ELVONO.Models
{
    /// <summary>
    /// One sticker of a pack: its id, as sticker actions carry it, and its image addresses.
    /// </summary>
    public interface IFIZZSticker : IFIZZObject
    {
        string StickerId { get; }
        List<string> SDImages { get; }
        List<string> HDImages { get; }
    }
}
