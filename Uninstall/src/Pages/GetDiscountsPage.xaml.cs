using System.Windows.Controls;
using Uninstall.ViewModels;

namespace Uninstall.Pages
{
    public partial class GetDiscountsPage : UserControl
    {
        public GetDiscountsPage()
        {
            InitializeComponent();
            // The claimed count ticks only while the offer is shown.
            Loaded += (s, e) => (DataContext as GetDiscountsPageVm)?.StartClaimedCountTimer();
            Unloaded += (s, e) => (DataContext as GetDiscountsPageVm)?.StopClaimedCountTimer();
        }
    }
}
