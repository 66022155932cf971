// Stand-in for the online document translation service: one document translation task.
namespace TranslateServer
{
    public class TranslateTask
    {
        public string Id { get; set; }

        public string Status { get; set; } = "NotStarted";

        public string FileName { get; set; }

        public byte[] Content { get; set; }

        /// <summary>
        /// Why the file can't be taken, or null when it can.
        /// </summary>
        public string Refusal { get; set; }
    }
}
