using Newtonsoft.Json;

namespace ScreenshotTranslation.Model
{
    /// <summary>
    /// The body of a create-task call of the document translation service.
    /// </summary>
    public class CreateDocTranslationModel
    {
        [JsonProperty("from")]
        public string From { get; set; }

        [JsonProperty("to")]
        public string To { get; set; }

        [JsonProperty("input")]
        public NewInputInfo Input { get; set; }

        [JsonProperty("output")]
        public NewOutputInfo Output { get; set; }
    }
}
