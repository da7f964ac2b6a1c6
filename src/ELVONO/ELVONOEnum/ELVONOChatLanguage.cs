namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Languages chat messages can be translated into.
    /// </summary>
    public enum ELVONOChatLanguage
    {
        ChatLanguageEnglish,
        ChatLanguageSpanish,
        ChatLanguageFrench,
        ChatLanguageGerman
    }
}
