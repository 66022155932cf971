/*
 * Pins a captured bitmap on screen as a movable window whose background is the image, placed so
 * the image sits exactly over the rectangle it came from. Ctrl+C, Ctrl+S and the context menu's
 * copy and save items pass the bitmap and rectangle to ScreenshotControl.Instance, while Escape
 * and the menu's close item close the window. Dragging with the left button moves it. Loading
 * starts the mouse hook and flashes the border through several colors; closing stops the hook and
 * detaches its handler.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Screenshots.Controls;
using Screenshots.Data;
using Screenshots.Tools;
using Screenshots.Tools.Interop;
using Media = System.Windows.Media;

namespace Screenshots.Windows
{
    /// <summary>
    /// PinToScreenWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PinToScreenWindow : Window
    {
        IntPtr _hWnd;



        /// <summary>
        /// Source rectangle of the bitmap, passed on with it for copy and save.
        /// </summary>
        InteropValues.RECT _rect;

        private BitmapSource _bitmapSource;

        /// <summary>
        /// Grows the window by its border on every side so the bitmap fills the inner area, e.g. a
        /// 300 by 150 rect at 100, 200 with a border of 2 gives a 304 by 154 window at 98, 198.
        /// </summary>
        internal PinToScreenWindow(BitmapSource bitmapSource, InteropValues.RECT rect)
        {
            InitializeComponent();

            _bitmapSource = bitmapSource;
            _rect = rect;
            _hWnd = WindowHelper.GetHandle(this);

            Top = rect.Top - this.BorderThickness.Top;
            Left = rect.Left - this.BorderThickness.Left;
            Width = rect.Width + this.BorderThickness.Left + this.BorderThickness.Right;
            Height = rect.Height + this.BorderThickness.Top + this.BorderThickness.Bottom;
            PreviewMouseMove += PinToScreenWindow_PreviewMouseMove;

            PreviewKeyDown += new KeyEventHandler(PinToScreenWindow_PreviewKeyDown);
            // The bitmap is painted as the window's background brush rather than by a child
            // element.
            var backgroundResource = new Media.ImageBrush(bitmapSource);
            this.Background = backgroundResource;

            this.Loaded += new RoutedEventHandler(PinToScreenWindow_Loaded);
            this.Closed += new EventHandler(PinToScreenWindow_Closed);
            // Menu items bind against this window; the ContextMenu has to come from the XAML
            // loaded by InitializeComponent.
            this.ContextMenu.DataContext = this;
        }

        private void ContextMenuItem_Clicked(object sender, RoutedEventArgs e)
        {
            // The sender's Tag selects the action; tags matching no case do nothing.
            switch ((sender as FrameworkElement).Tag)
            {
                case PinWindowContextMenuType.None:
                    break;
                case PinWindowContextMenuType.CopyToClipboard:
                    ScreenshotEventHandle(ScreenshotEventType.CopyToClipboard);
                    break;
                case PinWindowContextMenuType.SaveToFolder:
                    ScreenshotEventHandle(ScreenshotEventType.SaveToFolder);
                    break;
                case PinWindowContextMenuType.Closed:
                    this.Close();
                    break;
            }
        }
        private void PinToScreenWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.C:
                    // Modifiers must equal Control exactly, so Ctrl+Shift+C does nothing.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                    {
                        ScreenshotEventHandle(ScreenshotEventType.CopyToClipboard);
                    }
                    break;
                case Key.S:
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Control)
                    {
                        ScreenshotEventHandle(ScreenshotEventType.SaveToFolder);
                    }
                    break;
                case Key.Escape:
                    this.Close();
                    break;

            }
        }

        private void PinToScreenWindow_Loaded(object sender, RoutedEventArgs e)
        {
            StartHooks();

            // Sets four border colors 150 ms apart, about 600 ms in all, from a worker thread:
            // red, yellow, green, then the final dark blue. Each change goes through the
            // dispatcher because BorderBrush must be set on the UI thread, and Invoke waits for it
            // to run.
            new System.Threading.Tasks.Task(() =>
            {
                Thread.Sleep(150);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    BorderBrush = new Media.SolidColorBrush(Media.Color.FromArgb(255, 255, 0, 0));
                }));
                Thread.Sleep(150);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    BorderBrush = new Media.SolidColorBrush(Media.Color.FromArgb(255, 255, 255, 0));
                }));
                Thread.Sleep(150);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    BorderBrush = new Media.SolidColorBrush(Media.Color.FromArgb(255, 0, 255, 0));
                }));
                Thread.Sleep(150);
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    BorderBrush = new Media.SolidColorBrush(Media.Color.FromArgb(255, 0, 0, 50));
                }));



            }).Start();
        }
        private void PinToScreenWindow_Closed(object sender, EventArgs e)
        {
            // Stops the hook started in Loaded and detaches the handler so the closed window gets
            // no further hook events.
            StopHooks();
        }
        private void PinToScreenWindow_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove moves the window until the left button is released.
                DragMove();
            }
        }
        private void StopHooks()
        {
            MouseHook.Stop();
            MouseHook.StatusChanged -= MouseHook_StatusChanged;
        }
        private void StartHooks()
        {
            MouseHook.Start();
            MouseHook.StatusChanged += MouseHook_StatusChanged;
        }
        private void MouseHook_StatusChanged(object sender, MouseHookEventArgs e)
        {
            switch (e.MessageType)
            {
                case MouseHookMessageType.MouseMove:

                    break;
                case MouseHookMessageType.LeftButtonDown:
                case MouseHookMessageType.RightButtonDown:

                    break;
                case MouseHookMessageType.LeftButtonUp:

                    break;
                case MouseHookMessageType.RightButtonUp:

                    break;

            }
        }
        /// <summary>
        /// Closed closes here; every other type is forwarded with the original bitmap and its
        /// source rectangle.
        /// </summary>
        private void ScreenshotEventHandle(ScreenshotEventType type)
        {
            if (ScreenshotEventType.Closed.Equals(type))
            {
                Close();
            }
            else
                ScreenshotControl.Instance.OnToolbarButtonClickedEventHandler(type, _bitmapSource, _rect);
        }


       
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {

          
        }
    }
}
