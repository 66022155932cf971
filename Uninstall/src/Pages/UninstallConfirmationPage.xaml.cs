/*
 * When the page is created, it treats the user as role B only when IsRoleDejude returns true and
 * the registry under HKCU\Software\TorlaVex\ doesn't mark the user as VIP, and stores that on
 * UninstallProgressVm. The picker button is shown only for role B, and clicking it opens
 * GetDiscountsPage as a dialog.
 */
using System.Windows;
using System.Windows.Controls;
using Uninstall.ViewModels;
using static Uninstall.Utils.FileHelper;

namespace Uninstall.Pages
{
    /// <summary>
    /// UninstallConfirmationPage.xaml 的交互逻辑
    /// </summary>
    public partial class UninstallConfirmationPage : UserControl
    {
        public UninstallConfirmationPage()
        {
            InitializeComponent();
            var subKey = @"HKEY_CURRENT_USER\Software\TorlaVex\";
            var isvip = GetUserMessageIsVip(subKey);//是否为vip
            if (IsRoleDejude() && !isvip)
            { UninstallProgressVm.Instance.IsRoleB = true; }
            else { UninstallProgressVm.Instance.IsRoleB = false; }
            pickerBtn.Visibility = UninstallProgressVm.Instance.IsRoleB ? Visibility.Visible : Visibility.Collapsed;

        }

        private void PickerBtn_Click(object sender, RoutedEventArgs e)
        {
            HandyControl.Controls.Dialog.Show<GetDiscountsPage>("MainWindow");
        }

    }
}
