// Stand-in for the Torlavex SDK's account manager. Sign-in is not rebuilt: nobody is signed in and
// the user is an unpaid guest; only a test's own call to SetSignedInUser signs a user in.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Torlavex.Models.App;
using Torlavex.UI;

[assembly: InternalsVisibleTo("Enterprise.Tests")]

namespace Torlavex.AppBase.Account
{
    public class AccountManager
    {
        #region 属性
        public bool IsLogin { get; private set; }

        /// <summary>
        /// Never null: a guest without VIP while nobody is signed in.
        /// </summary>
        public User User { get; private set; } = new User();
        #endregion

        #region 事件
        public event EventHandler LoginStateChanged;

        /// <summary>
        /// Raised with the new User as sender.
        /// </summary>
        public event EventHandler UserChanged;
        #endregion

        #region 方法
        /// <summary>
        /// For tests only: signs the user in (the login servers can't be reached).
        /// </summary>
        internal void SetSignedInUser(User user)
        {
            SetUser(user, true);
        }

        public Task LogoutAsync()
        {
            SetUser(new User(), false);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The account server can't be reached, so the user stays as it is.
        /// </summary>
        public Task UpdateUserAsync()
        {
            return Task.CompletedTask;
        }

        public void ShowUserWindow(Window owner)
        {
            new UserWindow(this) { Owner = owner }.ShowDialog();
        }

        private void SetUser(User user, bool isLogin)
        {
            var loginChanged = IsLogin != isLogin;
            User = user;
            IsLogin = isLogin;
            if (loginChanged) LoginStateChanged?.Invoke(this, EventArgs.Empty);
            UserChanged?.Invoke(user, EventArgs.Empty);
        }
        #endregion
    }
}
