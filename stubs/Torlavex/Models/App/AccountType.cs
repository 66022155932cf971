// Stand-in for the Torlavex SDK's account kinds.
namespace Torlavex.Models.App
{
    public enum AccountType
    {
        Guest,
        Wps2019
    }
}
