// Stand-in for the Torlavex SDK's user window. Sign-in is not rebuilt: it shows who is signed in
// (nobody, unless a test signed a user in) and closes.
using System.Windows;
using System.Windows.Controls;
using Torlavex.AppBase.Account;

namespace Torlavex.UI
{
    public class UserWindow : Window
    {
        #region 构造方法
        public UserWindow(AccountManager account)
        {
            Title = "账号";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var close = new Button { Content = "关闭", Margin = new Thickness(8) };
            close.Click += (s, e) => Close();
            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(new TextBlock { Text = account.IsLogin ? account.User.NickName : "未登录" });
            panel.Children.Add(new TextBlock { Text = account.User.IsVip ? "VIP" : "非VIP" });
            panel.Children.Add(close);
            Content = panel;
        }
        #endregion
    }
}
