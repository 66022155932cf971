/*
 * A toolbar control whose buttons each carry a command string in the attached Command property.
 * Clicking one raises PdfTextEditButtonClick with that command, plus the current highlight or
 * underline sample brush for the two text-marking commands. One shared color picker popup serves
 * both brushes: opening it stores the pressed picker button's name in the picker's Tag, and
 * Confirmed uses that Tag to decide which sample receives the new color. The popup is hidden on
 * any command click, on confirm, on cancel and when the control's own Visibility changes away from
 * Visible.
 */
using System;
using HandyControl.Data;
using HandyControl.Tools.Extension;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace PdfTabPlug.PdfEditPlugs
{
    /// <summary>
    /// PdfTextEditButton.xaml 的交互逻辑
    /// </summary>
    public partial class PdfTextEditButton : UserControl
    {
        /// <summary>
        /// Attached so each Button in the markup can carry its own command; the empty-string
        /// default makes Button_Click ignore buttons that set none.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(string), typeof(PdfTextEditButton), new PropertyMetadata(""));
        public static string GetCommand(DependencyObject obj) =>
            (string)obj.GetValue(CommandProperty);
        public static void SetCommand(DependencyObject obj, string value) =>
            obj.SetValue(CommandProperty, value);

        public PdfTextEditButton()
        {
            InitializeComponent();
            // The popup starts hidden; only OpenColorPopup_Button_Click shows it.
            colorPickerBox.Visibility = Visibility.Hidden;
            IsVisibleChanged += PdfTextEditButton_IsVisibleChanged;
        }

        private void PdfTextEditButton_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only this control's own Visibility is tested, so the popup is hidden when this
            // control is hidden or collapsed, not when an ancestor hides it.
            if (Visibility != Visibility.Visible)
            {
                colorPickerBox.Visibility = Visibility.Hidden;
            }
        }

        public event EventHandler<PdfTextEditButtonClickEventArgs> PdfTextEditButtonClick;

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            colorPickerBox.Visibility = Visibility.Hidden;
            if (sender is not Button btn) return;
            var cmdStr = GetCommand(btn);
            if (string.IsNullOrWhiteSpace(cmdStr)) return;
            List<object> args = new List<object>();
            // Every other command is sent with an empty argument array; UnderlineText, for
            // example, sends one element, the underline sample's BorderBrush.
            switch (cmdStr)
            {
                case "HighLightText":
                    args.Add(highLightBrush.BorderBrush);
                    break;
                case "UnderlineText":
                    args.Add(underlineBrush.BorderBrush);
                    break;
            }
            OnPdfTextEditButtonClick(cmdStr, args.ToArray());
        }

        private void OnPdfTextEditButtonClick(string command, object[] args)
        {
            PdfTextEditButtonClick?.Invoke(this, new PdfTextEditButtonClickEventArgs(command, args));
        }

        private void OpenColorPopup_Button_Click(object sender, RoutedEventArgs e)
        {
            var selectBtn = sender as FrameworkElement;
            // The sender's Name picks which sample's current brush is preloaded into the picker;
            // any other name leaves the picker's brush as it was.
            switch (selectBtn.Name)
            {
                case "hightLight_ColorPickerBtn":
                    colorPicker.SelectedBrush = (highLightBrush.BorderBrush as SolidColorBrush);
                    break;
                case "underline_ColorPickerBtn":
                    colorPicker.SelectedBrush = (underlineBrush.BorderBrush as SolidColorBrush);
                    break;
            }
            // Kept so colorPicker_Confirmed knows which sample to recolor when the popup is
            // confirmed.
            colorPicker.Tag = selectBtn.Name;
            colorPickerBox.Visibility = Visibility.Visible;
        }

        private void colorPicker_Confirmed(object sender, FunctionEventArgs<Color> e)
        {
            // A Tag matching neither name recolors nothing but still closes the popup.
            switch (colorPicker.Tag?.ToString())
            {
                case "hightLight_ColorPickerBtn":
                    highLightBrush.BorderBrush = new SolidColorBrush(e.Info);
                    break;
                case "underline_ColorPickerBtn":
                    underlineBrush.BorderBrush = new SolidColorBrush(e.Info);
                    break;
            }
            colorPickerBox.Visibility = Visibility.Hidden;
        }

        private void colorPicker_Canceled(object sender, EventArgs e)
        {
            colorPickerBox.Visibility = Visibility.Hidden;
        }

        private void UserControl_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }
    }

    public class PdfTextEditButtonClickEventArgs : EventArgs
    {
        public string Command { get; }
        public object[] Args { get; }

        public PdfTextEditButtonClickEventArgs(string command, object[] args)
        {
            // Command must not be null; a null args becomes an empty array so handlers can read
            // Args without a null check.
            Command = command ?? throw new ArgumentNullException();
            Args = args ?? Array.Empty<object>();
        }
    }
}
