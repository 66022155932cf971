/*
 * Code-behind for a user info control whose constructor only builds its XAML layout.
 */
using Torlavex.AppBase;
using TorlaVex.AccountPay.Source;
using TorlaVex.Config;
using Torlavex.UI;
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// UserInfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class UserInfoControl : UserControl
    {
        public UserInfoControl()
        {
            InitializeComponent();
        }
    }
}
