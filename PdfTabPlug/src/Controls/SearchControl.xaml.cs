/*
 * Search box whose code-behind adds two bindings in code: the search icon's fill follows the text
 * box's border brush, and the search button sends the box's current text as its command parameter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Shapes;

namespace PdfTabPlug.Controls
{
    /// <summary>
    /// SearchControl.xaml 的交互逻辑
    /// </summary>
    public partial class SearchControl : UserControl
    {
        public SearchControl()
        {
            InitializeComponent();
            searchBtnIcon.SetBinding(Shape.FillProperty, new Binding("BorderBrush") { Source = searchTextBox });
            searchBtn.SetBinding(Button.CommandParameterProperty, new Binding("Text") { Source = searchTextBox });
        }

        public SearchControlVm? Vm => this.DataContext as SearchControlVm;
    }
}
