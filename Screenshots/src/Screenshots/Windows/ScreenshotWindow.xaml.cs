/*
 * Shows a still BitmapSource of the whole virtual screen and lets the user drag out a rectangle on
 * the canvas, then shows the toolbar under it. A toolbar button's Tag picks the
 * ScreenshotEventType. The selection is scaled to the image's pixels and cropped, and the crop
 * goes with its screen rectangle to ScreenshotControl.Instance. Escape or a right click closes the
 * window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Screenshots.Controls;
using Screenshots.Data;
using Screenshots.Tools.Interop;

namespace Screenshots.Windows
{
    /// <summary>
    /// Covers the whole screen with a still capture of it; the user drags out an area and picks
    /// what to do with it from the toolbar under it.
    /// </summary>
    public partial class ScreenshotWindow : Window
    {
        #region 字段
        private readonly BitmapSource _screen;
        private Point _startPoint;
        /// <summary>
        /// True only between a left press and its release, so moves without a press draw nothing.
        /// </summary>
        private bool _isSelecting;
        private Rect _selection = Rect.Empty;
        #endregion

        #region 构造方法
        internal ScreenshotWindow(BitmapSource screen)
        {
            InitializeComponent();

            _screen = screen;
            C_Image.Source = screen;
            // Spans every monitor; Left and Top are negative when a screen lies left of or above
            // the primary one.
            Left = SystemParameters.VirtualScreenLeft;
            Top = SystemParameters.VirtualScreenTop;
            Width = SystemParameters.VirtualScreenWidth;
            Height = SystemParameters.VirtualScreenHeight;
        }
        #endregion

        #region 方法
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _startPoint = e.GetPosition(C_Canvas);
            _isSelecting = true;
            C_Toolbar.Visibility = Visibility.Collapsed;
            // Capturing keeps move and up events coming when the pointer leaves the canvas.
            C_Canvas.CaptureMouse();
            UpdateSelection(new Rect(_startPoint, _startPoint));
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (_isSelecting)
            {
                // A Rect made from two points accepts either corner first, so a drag up and to the
                // left still gives a positive size.
                UpdateSelection(new Rect(_startPoint, e.GetPosition(C_Canvas)));
            }
        }

        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isSelecting) return;

            _isSelecting = false;
            C_Canvas.ReleaseMouseCapture();
            UpdateSelection(new Rect(_startPoint, e.GetPosition(C_Canvas)));
            // A click without a drag selects nothing.
            if (_selection.Width < 2 || _selection.Height < 2) return;

            Canvas.SetLeft(C_Toolbar, _selection.Left);
            Canvas.SetTop(C_Toolbar, _selection.Bottom + 4);
            C_Toolbar.Visibility = Visibility.Visible;
        }

        private void UpdateSelection(Rect selection)
        {
            _selection = selection;
            Canvas.SetLeft(C_Selection, selection.Left);
            Canvas.SetTop(C_Selection, selection.Top);
            C_Selection.Width = selection.Width;
            C_Selection.Height = selection.Height;
            C_Selection.Visibility = Visibility.Visible;
        }

        private void ToolbarButton_Click(object sender, RoutedEventArgs e)
        {
            // Tag must hold a ScreenshotEventType or the cast throws.
            var type = (ScreenshotEventType)((FrameworkElement)sender).Tag;
            // The window is in screen units, the capture in pixels: scale the area to the capture.
            var scaleX = _screen.PixelWidth / ActualWidth;
            var scaleY = _screen.PixelHeight / ActualHeight;
            // With a 3840-pixel capture in a 1920-wide window the scale is 2, so X 100 and Width
            // 50.3 become 200 and 100; Max keeps each side at least one pixel.
            var pixels = new Int32Rect(
                (int)(_selection.X * scaleX), (int)(_selection.Y * scaleY),
                Math.Max(1, (int)(_selection.Width * scaleX)), Math.Max(1, (int)(_selection.Height * scaleY)));
            var capture = new CroppedBitmap(_screen, pixels);
            // Frozen so the crop can be used from other threads.
            capture.Freeze();

            // The screen rectangle is in window units, offset by the window's position, and RECT
            // truncates each edge.
            var rect = new InteropValues.RECT(new Rect(Left + _selection.X, Top + _selection.Y, _selection.Width, _selection.Height));
            ScreenshotControl.Instance.OnToolbarButtonClickedEventHandler(type, capture, rect);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void Window_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
