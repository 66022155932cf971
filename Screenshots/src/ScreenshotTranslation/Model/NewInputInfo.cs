using Newtonsoft.Json;

namespace ScreenshotTranslation.Model
{
    public class NewInputInfo
    {
        /// <summary>
        /// The file, Base64-encoded.
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }

        /// <summary>
        /// CreateModel always sets "pdf" here. FileName holds only the file name, without its
        /// directory.
        /// </summary>
        [JsonProperty("format")]
        public string Format { get; set; }

        [JsonProperty("filename")]
        public string FileName { get; set; }
    }
}
