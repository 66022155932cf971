// Stand-in for the format converter program's main window: the converters are not in this project,
// so the window only names the conversion asked for.
using System;
using System.Linq;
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
        private string[] _filePaths = new string[0];
        #endregion

        #region 属性
        public ConvertType ConvertType
        {
            get => _convertType;
            set
            {
                _convertType = value;
                ShowRequest();
            }
        }

        /// <summary>
        /// The files the conversion was asked for, as the context menu hands them on.
        /// </summary>
        public string[] FilePaths
        {
            get => _filePaths;
            set
            {
                _filePaths = value ?? new string[0];
                ShowRequest();
            }
        }
        #endregion

        #region 方法
        private void ShowRequest()
        {
            _text.Text = string.Join(Environment.NewLine, new[] { _convertType.ToString() }.Concat(_filePaths));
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
