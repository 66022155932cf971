/*
 * Attached properties that let styles and templates read extra per-element settings from any
 * element: an icon URI, a second URI for the checked state, icon height and width, a corner
 * radius, two text strings and an icon object. Each property has the static Get and Set pair that
 * XAML uses to read and write the attached value, plus a default used when nothing sets it. No
 * change callbacks are registered, so a value has effect only through whatever binds to or reads
 * it.
 */
using System;
using System.Windows;

namespace PdfPrint.Ex
{
    public static class UIProps
    {
        #region Source(图标源路径)
        /// <summary>
        /// Uri-typed, so a string written in XAML goes through the Uri type converter. The default
        /// is null, meaning no icon.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached(
         "Source",
         typeof(Uri),
         typeof(UIProps),
         new PropertyMetadata(null)
         );

        public static Uri GetSource(DependencyObject obj) => (Uri)obj.GetValue(SourceProperty);
        public static void SetSource(DependencyObject obj, Uri value) => obj.SetValue(SourceProperty, value);
        #endregion
        #region 选中时图标源路径

        /// <summary>
        /// Independent of Source: setting one never sets the other, and this one also defaults to
        /// null.
        /// </summary>
        public static readonly DependencyProperty SourceCheckedProperty = DependencyProperty.RegisterAttached(
          "SourceChecked",
          typeof(Uri),
          typeof(UIProps),
          new PropertyMetadata(null)
          );

        public static Uri GetSourceChecked(DependencyObject obj) => (Uri)obj.GetValue(SourceCheckedProperty);
        public static void SetSourceChecked(DependencyObject obj, Uri value) => obj.SetValue(SourceCheckedProperty, value);
        #endregion
        #region 图标高度
        /// <summary>
        /// The default is written as 24.0 because a metadata default must match the registered type
        /// exactly; an int 24 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty ImageHeightProperty = DependencyProperty.RegisterAttached(
            "ImageHeight",
            typeof(double),
            typeof(UIProps),
            new PropertyMetadata(24.0)
            );

        public static double GetImageHeight(DependencyObject obj) => (double)obj.GetValue(ImageHeightProperty);
        public static void SetImageHeight(DependencyObject obj, double value) => obj.SetValue(ImageHeightProperty, value);
        #endregion
        #region 图标宽度

        /// <summary>
        /// Same 24.0 default as ImageHeight, so an unset icon is a 24 by 24 square.
        /// </summary>
        public static readonly DependencyProperty ImageWidthProperty = DependencyProperty.RegisterAttached(
            "ImageWidth",
            typeof(double),
            typeof(UIProps),
            new PropertyMetadata(24.0)
            );

        public static double GetImageWidth(DependencyObject obj) => (double)obj.GetValue(ImageWidthProperty);
        public static void SetImageWidth(DependencyObject obj, double value) => obj.SetValue(ImageWidthProperty, value);
        #endregion
        #region 圆角
        /// <summary>
        /// Default is a uniform radius of 4 on all four corners.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.RegisterAttached(
          "CornerRadius",
          typeof(CornerRadius),
          typeof(UIProps),
          new PropertyMetadata(new CornerRadius(4))
          );

        public static CornerRadius GetCornerRadius(DependencyObject obj) => (CornerRadius)obj.GetValue(CornerRadiusProperty);
        public static void SetCornerRadius(DependencyObject obj, CornerRadius value) => obj.SetValue(CornerRadiusProperty, value);
        #endregion
        #region 备注1
        /// <summary>
        /// Defaults to string.Empty rather than null, as does EndText.
        /// </summary>
        public static readonly DependencyProperty MidTextProperty = DependencyProperty.RegisterAttached(
              "MidText",
              typeof(string),
              typeof(UIProps),
              new PropertyMetadata(string.Empty)
              );

        public static string GetMidText(DependencyObject obj) => (string)obj.GetValue(MidTextProperty);
        public static void SetMidText(DependencyObject obj, string value) => obj.SetValue(MidTextProperty, value);
        #endregion
        #region 备注2
        public static readonly DependencyProperty EndTextProperty = DependencyProperty.RegisterAttached(
            "EndText",
            typeof(string),
            typeof(UIProps),
            new PropertyMetadata(string.Empty)
            );

        public static string GetEndText(DependencyObject obj) => (string)obj.GetValue(EndTextProperty);
        public static void SetEndText(DependencyObject obj, string value) => obj.SetValue(EndTextProperty, value);
        #endregion
        #region 图标UI
        /// <summary>
        /// Typed as object, unlike the Uri-typed Source, so it can hold any value, such as an image
        /// source or a whole visual element.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.RegisterAttached(
                 "ImageSource",
                 typeof(object),
                 typeof(UIProps),
                 new PropertyMetadata(null)
                 );

        public static object GetImageSource(DependencyObject obj) => obj.GetValue(ImageSourceProperty);
        public static void SetImageSource(DependencyObject obj, object value) => obj.SetValue(ImageSourceProperty, value);
        #endregion
    }
}
