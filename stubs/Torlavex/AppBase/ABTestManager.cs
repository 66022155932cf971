// Stand-in for the SDK's A/B test service: the service can't be reached, so it answers the role held
// for a key ("" when none), and only a caller's own SetRole (a test's) puts a role there.
using System.Collections.Concurrent;

namespace Torlavex.AppBase
{
    public class ABTestManager
    {
        #region 字段
        private readonly ConcurrentDictionary<string, string> _roles = new ConcurrentDictionary<string, string>();
        #endregion

        #region 方法
        public string GetRole(string key)
        {
            return _roles.TryGetValue(key, out var role) ? role : "";
        }

        public void SetRole(string key, string role)
        {
            _roles[key] = role;
        }
        #endregion
    }
}
