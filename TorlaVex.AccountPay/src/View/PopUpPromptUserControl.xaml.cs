using System.Windows;
using System.Windows.Controls;

namespace TorlaVex.AccountPay.View
{
    /// <summary>
    /// PopUpPromptUserControl.xaml 的交互逻辑
    /// </summary>
    public partial class PopUpPromptUserControl : UserControl
    {
        public PopUpPromptUserControl()
        {
            // Builds the control from its XAML.
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
