using System.Windows.Controls;

namespace Uninstall.Pages
{
    public partial class GetDiscountsPage : UserControl
    {
        public GetDiscountsPage()
        {
            InitializeComponent();
        }
    }
}
