/*
 * Code-behind for the image tab page, a TabPage whose constructor only builds its XAML-defined
 * content.
 */
using CamoryPDF.Extensions.Controls;
using System.Windows;
using System.Windows.Controls;

namespace ImageTabPlug
{
    /// <summary>
    /// ImageEditorPage.xaml 的交互逻辑
    /// </summary>
    public partial class ImageEditorPage : TabPage
    {
        public ImageEditorPage()
        {
            InitializeComponent();
        }
    }
}
