using System;
using System.IO;
using System.Windows.Media.Imaging;
using Screenshots.Converts;
using Screenshots.Data;
using Screenshots.Enums;
using Screenshots.Tools;
using Screenshots.Tools.Helper;
using Screenshots.Tools.Interop;
using Screenshots.Windows;

namespace Screenshots.Controls
{
    /// <summary>
    /// Starts screenshots and carries out the toolbar actions on a capture: confirm (handed to
    /// ConfirmScreenshot with its usage), copy, save, pin to the screen, close.
    /// </summary>
    public class ScreenshotControl
    {
        #region 字段
        private static ScreenshotControl _instance;
        private ScreenshotWindow _window;
        private ScreenshotUsage _usage;
        #endregion

        #region 属性
        /// <summary>
        /// The control in use: the one last created, so a caller's own new ScreenshotControl() is it.
        /// </summary>
        public static ScreenshotControl Instance => _instance ?? new ScreenshotControl();

        /// <summary>
        /// Receives each confirmed capture with the usage its screenshot was started for.
        /// </summary>
        public Action<BitmapSource, ScreenshotUsage> ConfirmScreenshot { get; set; }
        #endregion

        #region 构造方法
        public ScreenshotControl()
        {
            _instance = this;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Takes a still of the whole screen and lets the user select an area of it.
        /// </summary>
        public void Start(ScreenshotType type, ScreenshotUsage usage)
        {
            if (_window != null) return;

            _usage = usage;
            var area = System.Windows.Forms.SystemInformation.VirtualScreen;
            BitmapSource screen;
            using (var bitmap = ScreenHelper.CaptureInternal(area))
            {
                screen = bitmap.ToBitmapImage();
            }

            _window = new ScreenshotWindow(screen);
            _window.Closed += (s, e) => _window = null;
            _window.Show();
            _window.Activate();
        }

        public void OnToolbarButtonClickedEventHandler(ScreenshotEventType type, BitmapSource bitmapSource, InteropValues.RECT rect)
        {
            // Every action ends an open selection; from a pinned capture there is none.
            _window?.Close();

            switch (type)
            {
                case ScreenshotEventType.Confirm:
                    ConfirmScreenshot?.Invoke(bitmapSource, _usage);
                    break;
                case ScreenshotEventType.CopyToClipboard:
                    bitmapSource.CopyToClipboard();
                    break;
                case ScreenshotEventType.SaveToFolder:
                    Save(bitmapSource);
                    break;
                case ScreenshotEventType.PinToScreen:
                    new PinToScreenWindow(bitmapSource, rect).Show();
                    break;
                case ScreenshotEventType.Closed:
                    break;
            }
        }

        private static void Save(BitmapSource bitmapSource)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog
            {
                FileName = string.Format("WM-Screenshots-{0:yyyyMMddHHmmss}.png", DateTime.Now),
                Filter = "PNG (*.png)|*.png",
                RestoreDirectory = true
            };
            if (dialog.ShowDialog() == true)
            {
                var encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                using (var stream = new FileStream(dialog.FileName, FileMode.Create))
                {
                    encoder.Save(stream);
                }
            }
        }
        #endregion
    }
}
