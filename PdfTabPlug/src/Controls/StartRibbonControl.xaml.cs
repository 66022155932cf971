/*
 * Start ribbon code-behind and view model: the font color picker writes its brush to the editor
 * page, and the view model hands out group names unique to each instance.
 */
using CamoryUI;
using HandyControl.Data;
using System.Windows.Controls;
using System.Windows.Media;

namespace PdfTabPlug.Controls
{
    public partial class StartRibbonControl : UserControl
    {
        public StartRibbonControl()
        {
            InitializeComponent();
        }

        private void fontColorPicker_Confirmed(object sender, FunctionEventArgs<Color> e)
        {
            //更新字体颜色
            if (this.DataContext is StartRibbonControlVm vm)
            {
                // Applied only when a StartRibbonControlVm is bound; the toggle is unchecked
                // either way, as on cancel.
                vm.PageVm.FontColor = fontColorPicker.SelectedBrush;
            }

            fontColorBtn.IsChecked = false;
        }

        private void fontColorPicker_Canceled(object sender, System.EventArgs e)
        {
            fontColorBtn.IsChecked = false;
        }
    }

    public class StartRibbonControlVm : UIVm
    {
        public StartRibbonControlVm(PdfEditorPageVm pageVm)
        {
            PageVm = pageVm;


            // One GUID suffix per instance makes all three names differ from those of any other
            // StartRibbonControlVm.
            string t = System.Guid.NewGuid().ToString();
            EditModeGroup = "EditModeGroup-" + t;
            PageSizeGroup = "PageSizeGroup-" + t;
            PageViewGroup = "PageViewGroup-" + t;
        }

        public string EditModeGroup { get; }

        public string PageSizeGroup { get; }

        public string PageViewGroup { get; }

        public PdfEditorPageVm PageVm { get; }
    }

}
