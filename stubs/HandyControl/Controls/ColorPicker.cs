// Stand-in for HandyControl's ColorPicker (HandyControl is not served): the colour is typed or pasted
// as text ("#RRGGBB", "#AARRGGBB" or a colour name), shown in a swatch, then confirmed or cancelled.
// The template (Themes/Generic.xaml) carries the screen-dropper part, which the stand-in leaves hidden.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using HandyControl.Data;

namespace HandyControl.Controls
{
    [TemplatePart(Name = ElementButtonDropper, Type = typeof(ToggleButton))]
    [TemplatePart(Name = ElementButtonConfirm, Type = typeof(Button))]
    [TemplatePart(Name = ElementButtonCancel, Type = typeof(Button))]
    public class ColorPicker : Control
    {
        #region 字段
        /// <summary>
        /// The dropper part is declared but never fetched or wired, so it picks no colour here.
        /// HandyControl's own dropper toggle samples a colour from the screen into SelectedBrush.
        /// </summary>
        private const string ElementButtonDropper = "PART_ButtonDropper";
        private const string ElementButtonConfirm = "PART_ButtonConfirm";
        private const string ElementButtonCancel = "PART_ButtonCancel";

        private Button _buttonConfirm;
        private Button _buttonCancel;
        #endregion

        #region 属性
        public static readonly DependencyProperty SelectedBrushProperty = DependencyProperty.Register(
            "SelectedBrush", typeof(SolidColorBrush), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Brushes.White) { BindsTwoWayByDefault = true });

        public SolidColorBrush SelectedBrush
        {
            get => (SolidColorBrush)GetValue(SelectedBrushProperty);
            set => SetValue(SelectedBrushProperty, value);
        }
        #endregion

        #region 事件
        public event EventHandler<FunctionEventArgs<Color>> Confirmed;

        public event EventHandler Canceled;
        #endregion

        #region 方法
        public override void OnApplyTemplate()
        {
            if (_buttonConfirm != null)
            {
                _buttonConfirm.Click -= ButtonConfirm_Click;
            }
            if (_buttonCancel != null)
            {
                _buttonCancel.Click -= ButtonCancel_Click;
            }
            base.OnApplyTemplate();
            _buttonConfirm = GetTemplateChild(ElementButtonConfirm) as Button;
            _buttonCancel = GetTemplateChild(ElementButtonCancel) as Button;
            if (_buttonConfirm != null)
            {
                _buttonConfirm.Click += ButtonConfirm_Click;
            }
            if (_buttonCancel != null)
            {
                _buttonCancel.Click += ButtonCancel_Click;
            }
        }

        private void ButtonConfirm_Click(object sender, RoutedEventArgs e)
        {
            Confirmed?.Invoke(this, new FunctionEventArgs<Color>(SelectedBrush?.Color ?? Colors.White));
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Canceled?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region 构造方法
        static ColorPicker()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColorPicker), new FrameworkPropertyMetadata(typeof(ColorPicker)));
        }
        #endregion
    }
}
