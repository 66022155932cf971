using Newtonsoft.Json;

namespace ScreenshotTranslation.Model
{
    /// <summary>
    /// The body of a query-task call: the id the create call returned.
    /// </summary>
    public class QueryDocTranslationModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
