using Torlavex.AppBase;
using TorlaVex.Config;
using Torlavex.Models.Server;
using Torlavex.UI.Dialog;
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// ScoreControl.xaml 的交互逻辑
    /// </summary>
    public partial class ScoreControl : UserControl
    {
        public ScoreControl()
        {
            // Builds the control from its XAML.
            InitializeComponent();
        }
    }
}
