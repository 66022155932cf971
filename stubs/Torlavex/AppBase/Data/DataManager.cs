// Stand-in for the Torlavex SDK's data manager (registered by the app's start).
namespace Torlavex.AppBase.Data
{
    public class DataManager
    {
    }
}
