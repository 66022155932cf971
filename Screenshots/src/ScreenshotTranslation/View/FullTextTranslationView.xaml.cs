using System.Windows;

namespace ScreenshotTranslation.View
{
    /// <summary>
    /// The full text translation window of FullTextTranslationViewModel.
    /// </summary>
    public partial class FullTextTranslationView : Window
    {
        #region 构造方法
        public FullTextTranslationView()
        {
            InitializeComponent();
        }
        #endregion
    }
}
