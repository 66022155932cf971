// Stand-in for the Torlavex SDK's VIP plan lengths.
namespace Torlavex.Models.App
{
    public enum VipType
    {
        Month,
        Season,
        Year,
        Forever
    }
}
