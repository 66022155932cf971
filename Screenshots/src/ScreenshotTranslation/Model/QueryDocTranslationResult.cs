using System.Collections.Generic;
using Newtonsoft.Json;

namespace ScreenshotTranslation.Model
{
    /// <summary>
    /// The answer of a query-task call: result.data holds the task's status, its reason when it
    /// failed, and the output files when it succeeded.
    /// </summary>
    public class QueryDocTranslationResult
    {
        [JsonProperty("result")]
        public QueryResult Result { get; set; }

        public class QueryResult
        {
            [JsonProperty("data")]
            public QueryData Data { get; set; }
        }

        public class QueryData
        {
            [JsonProperty("id")]
            public string Id { get; set; }

            [JsonProperty("status")]
            public string Status { get; set; }

            [JsonProperty("reason")]
            public string Reason { get; set; }

            [JsonProperty("output")]
            public QueryOutput Output { get; set; }
        }

        public class QueryOutput
        {
            [JsonProperty("files")]
            public List<QueryFile> Files { get; set; }
        }

        public class QueryFile
        {
            [JsonProperty("format")]
            public string Format { get; set; }

            [JsonProperty("filename")]
            public string FileName { get; set; }

            [JsonProperty("url")]
            public string Url { get; set; }
        }
    }
}
