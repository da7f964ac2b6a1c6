using System.Collections.Generic;

namespace ELVONO.Models
{
    /// <summary>
    /// A sticker pack: its id, which FIZZSDK.FetchStickers takes, and its title images.
    /// </summary>
    public interface IFIZZStickerPackItem : IFIZZObject
    {
        string ItemId { get; }
        List<string> SDTitleImages { get; }
        List<string> HDTitleImages { get; }
    }
}
