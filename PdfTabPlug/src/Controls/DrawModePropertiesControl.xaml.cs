/*
 * Property panel for drawing annotations that exposes the stroke colour, the fill colour, the line
 * width and whether the fill option is shown, all as two-way dependency properties. Colours flow
 * both ways: a new PropColor or PropFillColor value is pushed into its picker by a change
 * callback, and a confirmed pick writes the picker's brush back to the property and unchecks the
 * toggle button that belongs to that picker. HcColorPickerEx is a colour picker whose eyedropper
 * button is collapsed.
 */
using CamoryUI;
using HandyControl.Data;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace PdfTabPlug.Controls
{
    /// <summary>
    /// DrawModePropertiesControl.xaml 的交互逻辑
    /// </summary>
    public partial class DrawModePropertiesControl : UserControl
    {
        /// <summary>
        /// 颜色
        /// </summary>
        public SolidColorBrush PropColor
        {
            get { return (SolidColorBrush)GetValue(PropColorProperty); }
            set { SetValue(PropColorProperty, value); }
        }

        /// <summary>
        /// Two-way by default, so a plain XAML binding writes confirmed picks back to the source
        /// without Mode=TwoWay. The default is null.
        /// </summary>
        public static readonly DependencyProperty PropColorProperty =
            DependencyProperty.Register("PropColor", typeof(SolidColorBrush), typeof(DrawModePropertiesControl), new FrameworkPropertyMetadata(null, OnPropColorChangedCallback) { BindsTwoWayByDefault = true, });

        private static void OnPropColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DrawModePropertiesControl c = ((DrawModePropertiesControl)d);
            // Keeps the picker showing the bound colour when the value changes from outside. After
            // a confirmed pick, this assigns the brush the picker already holds.
            c.colorPicker.SelectedBrush = c.PropColor;
        }

        /// <summary>
        /// 填充颜色
        /// </summary>
        public SolidColorBrush PropFillColor
        {
            get { return (SolidColorBrush)GetValue(PropFillColorProperty); }
            set { SetValue(PropFillColorProperty, value); }
        }

        public static readonly DependencyProperty PropFillColorProperty =
            DependencyProperty.Register("PropFillColor", typeof(SolidColorBrush), typeof(DrawModePropertiesControl), new FrameworkPropertyMetadata(null, OnPropFillColorChangedCallback) { BindsTwoWayByDefault = true });

        private static void OnPropFillColorChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DrawModePropertiesControl c = ((DrawModePropertiesControl)d);
            // The fill picker is synchronised the same way as the stroke picker above.
            c.fillColorPicker.SelectedBrush = c.PropFillColor;
        }

        /// <summary>
        /// 线宽 0-5
        /// </summary>
        public int PropLineWidth
        {
            get { return (int)GetValue(PropLineWidthProperty); }
            set { SetValue(PropLineWidthProperty, value); }
        }

        /// <summary>
        /// Two-way by default with a default of 1. No coerce or validate callback is registered, so
        /// any int is stored.
        /// </summary>
        public static readonly DependencyProperty PropLineWidthProperty =
            DependencyProperty.Register("PropLineWidth", typeof(int), typeof(DrawModePropertiesControl), new FrameworkPropertyMetadata(1) { BindsTwoWayByDefault = true });


        public DrawModePropertiesControl()
        {
            InitializeComponent();
        }

        private void colorPicker_Confirmed(object sender, FunctionEventArgs<Color> e)
        {
            // Writing the property fires OnPropColorChangedCallback, which sets the same brush
            // back into the picker.
            PropColor = colorPicker.SelectedBrush;
            colorBtn.IsChecked = false;
        }

        private void colorPicker_Canceled(object sender, EventArgs e)
        {
            // A cancel only unchecks the button; PropColor keeps its previous value.
            colorBtn.IsChecked = false;
        }

        private void fillColorPicker_Confirmed(object sender, FunctionEventArgs<Color> e)
        {
            PropFillColor = fillColorPicker.SelectedBrush;
            fillColorBtn.IsChecked = false;
        }

        private void fillColorPicker_Canceled(object sender, EventArgs e)
        {
            fillColorBtn.IsChecked = false;
        }


        /// <summary>
        /// 长方形、椭圆形、多边形注释有背景填充色，标记、墨迹、直线箭头没有背景填充色
        /// </summary>
        public bool ShowFillColorProp
        {
            get { return (bool)GetValue(ShowFillColorPropProperty); }
            set { SetValue(ShowFillColorPropProperty, value); }
        }
        /// <summary>
        /// Defaults to true, so the fill colour option shows unless a shape without fill sets it to
        /// false.
        /// </summary>
        public static readonly DependencyProperty ShowFillColorPropProperty =
            DependencyProperty.Register("ShowFillColorProp", typeof(bool), typeof(DrawModePropertiesControl), new FrameworkPropertyMetadata(true) { BindsTwoWayByDefault = true });
    }

    public class HcColorPickerEx : HandyControl.Controls.ColorPicker
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The dropper part is looked up by name. If a template has no such ToggleButton, the
            // picker is left unchanged.
            if (GetTemplateChild("PART_ButtonDropper") is ToggleButton btn)
            {
                btn.Visibility = Visibility.Collapsed;
            }
        }
    }
}
