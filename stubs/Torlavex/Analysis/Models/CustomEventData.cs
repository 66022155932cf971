// Stand-in for the Torlavex SDK's analytics event.
namespace Torlavex.Analysis.Models
{
    public class CustomEventData
    {
        #region 属性
        public string EventName { get; set; }

        public CustomEventParams Params { get; set; }
        #endregion
    }
}
