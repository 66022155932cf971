// Stand-in for HandyControl's NumericUpDown (HandyControl is not served): a number typed in a box or
// stepped by 1 with the up/down buttons, kept within Minimum and Maximum.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace HandyControl.Controls
{
    [TemplatePart(Name = ElementButtonIncrease, Type = typeof(ButtonBase))]
    [TemplatePart(Name = ElementButtonDecrease, Type = typeof(ButtonBase))]
    public class NumericUpDown : Control
    {
        #region 字段
        private const string ElementButtonIncrease = "PART_ButtonIncrease";
        private const string ElementButtonDecrease = "PART_ButtonDecrease";

        private ButtonBase _buttonIncrease;
        private ButtonBase _buttonDecrease;
        #endregion

        #region 属性
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(double), typeof(NumericUpDown),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null, CoerceValue));

        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MinValue, OnRangeChanged));

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(double.MaxValue, OnRangeChanged));

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }
        #endregion

        #region 方法
        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (NumericUpDown)d;
            var value = (double)baseValue;
            if (value < control.Minimum)
            {
                return control.Minimum;
            }
            if (value > control.Maximum)
            {
                return control.Maximum;
            }
            return value;
        }

        private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.CoerceValue(ValueProperty);
        }

        public override void OnApplyTemplate()
        {
            if (_buttonIncrease != null)
            {
                _buttonIncrease.Click -= ButtonIncrease_Click;
            }
            if (_buttonDecrease != null)
            {
                _buttonDecrease.Click -= ButtonDecrease_Click;
            }
            base.OnApplyTemplate();
            _buttonIncrease = GetTemplateChild(ElementButtonIncrease) as ButtonBase;
            _buttonDecrease = GetTemplateChild(ElementButtonDecrease) as ButtonBase;
            if (_buttonIncrease != null)
            {
                _buttonIncrease.Click += ButtonIncrease_Click;
            }
            if (_buttonDecrease != null)
            {
                _buttonDecrease.Click += ButtonDecrease_Click;
            }
        }

        /// <summary>
        /// The buttons step by a fixed 1 here. HandyControl's control steps by its Increment
        /// property, which defaults to 1.
        /// </summary>
        private void ButtonIncrease_Click(object sender, RoutedEventArgs e)
        {
            Value += 1;
        }

        private void ButtonDecrease_Click(object sender, RoutedEventArgs e)
        {
            Value -= 1;
        }
        #endregion

        #region 构造方法
        static NumericUpDown()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(NumericUpDown)));
        }
        #endregion
    }
}
