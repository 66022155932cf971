using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using ScreenshotTranslation.Enums;
using ScreenshotTranslation.View;
using ScreenshotTranslation.ViewModel;

namespace ScreenshotTranslation.Manager
{
    public class OcrWindowManager
    {
        #region 属性
        public static OcrWindowManager Instance { get; } = new OcrWindowManager();
        #endregion

        #region 方法
        /// <summary>
        /// Shows the OCR window for the image, recognising or translating it as soon as the window
        /// has loaded its language lists.
        /// </summary>
        public void OpenOcrWindow(BitmapSource source, IdentifyType identifyType)
        {
            // One OCR window at a time: an earlier one (hidden while capturing) gives way.
            Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.Name == "OcrTranslationWin")?.Close();

            var window = new OcrTranslationWindow();
            var vm = (OcrTranslationViewModel)window.DataContext;
            vm.CurrentIdentifyType = identifyType;
            vm.OcrImage = source;
            window.Loaded += (s, e) => vm.InitData();
            window.Show();
        }
        #endregion
    }
}
