// Stand-in for the format converter program's main window: the converters are not in this project,
// so the window only names the conversion asked for.
using System.Windows;
using System.Windows.Controls;
using TorlaVex.Tool.Enums;

namespace CamoryPDF.Extensions.View
{
    public class ConverterMainWindow : Window
    {
        #region 字段
        private readonly TextBlock _text = new TextBlock { Margin = new Thickness(24) };
        private ConvertType _convertType;
        #endregion

        #region 属性
        public ConvertType ConvertType
        {
            get => _convertType;
            set
            {
                _convertType = value;
                _text.Text = value.ToString();
            }
        }
        #endregion

        #region 构造方法
        public ConverterMainWindow()
        {
            Title = "ConverterMainWindow";
            SizeToContent = SizeToContent.WidthAndHeight;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = _text;
        }
        #endregion
    }
}
