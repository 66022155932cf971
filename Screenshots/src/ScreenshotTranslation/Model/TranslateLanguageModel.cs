using ScreenshotTranslation.Enums;

namespace ScreenshotTranslation.Model
{
    public class TranslateLanguageModel
    {
        public TranslateLanguage Language { get; set; }

        /// <summary>
        /// The localised name shown in the lists. The services receive Language's name,
        /// lower-cased.
        /// </summary>
        public string LanguageDesc { get; set; }
    }
}
