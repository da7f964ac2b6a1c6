namespace ELVONO.UI.Core
{
    /// <summary>
    /// The chat screens' shared services.
    /// </summary>
    public static class Registry
    {
        public static readonly Localization localization = new Localization("ChatTexts");
    }
}
