using System.Linq;
using System.Windows;
using ScreenshotTranslation.Enums;
using ScreenshotTranslation.ViewModel;

namespace ScreenshotTranslation.View
{
    /// <summary>
    /// The text extraction / image translation window of OcrTranslationViewModel.
    /// </summary>
    public partial class OcrTranslationWindow : Window
    {
        #region 构造方法
        public OcrTranslationWindow()
        {
            InitializeComponent();
            Loaded += OcrTranslationWindow_Loaded;
            Closed += (s, e) => ((OcrTranslationViewModel)DataContext).Cleanup();
        }
        #endregion

        #region 方法
        private void OcrTranslationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (OcrTranslationViewModel)DataContext;
            vm.LoadedCommand.Execute(null);
            // Translation needs both languages: automatic detection into Chinese until the user picks.
            vm.SelectFromLanguage = vm.SelectFromLanguage ?? vm.FormLanguage.FirstOrDefault();
            vm.SelectToLanguage = vm.SelectToLanguage ?? vm.ToLanguage.FirstOrDefault(l => l.Language == TranslateLanguage.CH);
        }
        #endregion
    }
}
