// Stand-in for the Torlavex SDK's user. Users come from the account server, which can't be reached:
// only tests (InternalsVisibleTo) set these values.
using System;

namespace Torlavex.Models.App
{
    public class User
    {
        #region 属性
        public string NickName { get; internal set; }

        /// <summary>
        /// Base64 image data; empty for none.
        /// </summary>
        public string Avatar { get; internal set; }

        public AccountType AccountType { get; internal set; }

        public bool IsVip { get; internal set; }

        public bool IsPermanentVip { get; internal set; }

        public DateTime? VipExpiredTime { get; internal set; }
        #endregion
    }
}
