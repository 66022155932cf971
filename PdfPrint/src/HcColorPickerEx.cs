/*
 * Hides the template part named PART_ButtonDropper in the HandyControl color picker once the
 * template is applied, if that part is a toggle button.
 */
using HandyControl.Controls;
using HandyControl.Tools;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace PdfPrint
{
    public class HcColorPickerEx : ColorPicker
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            
            if (GetTemplateChild("PART_ButtonDropper") is ToggleButton dropper)
            {
                // Collapsed also frees the button's layout space.
                dropper.Visibility = Visibility.Collapsed;
            }
        }
        
    }
}
