namespace ScreenshotTranslation.Enums
{
    /// <summary>
    /// The languages of the translation service; the lower-cased name is the code sent to it.
    /// </summary>
    public enum TranslateLanguage
    {
        AUTO,
        EN,
        CH,
        JP,
        KOR,
        PT,
        FRA,
        DE,
        IT,
        SPA,
        RU,
        NL,
        MAL,
        DAN,
        SWE,
        IDN,
        PL,
        ROM,
        EL,
        TR,
        HU
    }
}
