using Newtonsoft.Json;

namespace ScreenshotTranslation.Model
{
    public class NewOutputInfo
    {
        [JsonProperty("formats")]
        public string[] Formats { get; set; }

        /// <summary>
        /// This is a timestamped prefix that CreateModel sets, so repeated runs get distinct output
        /// names.
        /// </summary>
        [JsonProperty("filename_prefix")]
        public string Filename_prefix { get; set; }
    }
}
