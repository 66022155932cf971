// Stand-in for the Torlavex SDK's analytics event values.
using System.Collections.Generic;

namespace Torlavex.Analysis.Models
{
    public class CustomEventParams : Dictionary<string, string>
    {
    }
}
