/*
 * Code-behind for a user control that only loads its XAML content and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// CAJScoreView.xaml 的交互逻辑
    /// </summary>
    public partial class CAJScoreView : UserControl
    {
        public CAJScoreView()
        {
            InitializeComponent();
        }
    }
}
