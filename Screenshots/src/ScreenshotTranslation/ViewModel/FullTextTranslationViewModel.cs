using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CamoryUI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using ScreenshotTranslation.Enums;
using ScreenshotTranslation.Model;
using ScreenshotTranslation.Tools;

namespace ScreenshotTranslation.ViewModel
{
    /// <summary>
    /// Translates the whole PDF at FilePath through the document translation service and offers
    /// the link of the result.
    /// </summary>
    public class FullTextTranslationViewModel : ViewModelBase
    {
        #region 字段
        // The language keys' endings, in the order of TranslateLanguage.
        private static readonly string[] _languageKeys =
        {
            "AutomaticDetection", "English", "Chinese", "Japanese", "Korean", "Portuguese", "French", "German", "Italian", "Spanish",
            "Russian", "Dutch", "Malay", "Danish", "Swedish", "Indonesian", "Polish", "Romanian", "Greek", "Turkish", "Hungarian"
        };

        private string _filePath;
        private TranslateLanguageModel _selectFromLanguage;
        private TranslateLanguageModel _selectToLanguage;
        private bool _isTranslating;
        private string _resultLink;
        private string _message;
        #endregion

        #region 属性
        public string FilePath
        {
            get => _filePath;
            set => Set(ref _filePath, value);
        }

        public ObservableCollection<TranslateLanguageModel> FromLanguage { get; } = new ObservableCollection<TranslateLanguageModel>();

        public ObservableCollection<TranslateLanguageModel> ToLanguage { get; } = new ObservableCollection<TranslateLanguageModel>();

        public TranslateLanguageModel SelectFromLanguage
        {
            get => _selectFromLanguage;
            set => Set(ref _selectFromLanguage, value);
        }

        public TranslateLanguageModel SelectToLanguage
        {
            get => _selectToLanguage;
            set => Set(ref _selectToLanguage, value);
        }

        public bool IsTranslating
        {
            get => _isTranslating;
            set => Set(ref _isTranslating, value);
        }

        /// <summary>
        /// The download link of the translated PDF.
        /// </summary>
        public string ResultLink
        {
            get => _resultLink;
            set => Set(ref _resultLink, value);
        }

        /// <summary>
        /// Progress, or the reason the translation failed.
        /// </summary>
        public string Message
        {
            get => _message;
            set => Set(ref _message, value);
        }

        public RelayCommand TranslateCommand { get; }

        public RelayCommand DownloadCommand { get; }
        #endregion

        #region 构造方法
        public FullTextTranslationViewModel()
        {
            foreach (TranslateLanguage language in Enum.GetValues(typeof(TranslateLanguage)))
            {
                // Indexing by (int)language assumes TranslateLanguage runs from 0 upward in the
                // order of _languageKeys. A new enum value with no key throws here.
                var model = new TranslateLanguageModel { Language = language, LanguageDesc = CUI.GetLang("Translation_" + _languageKeys[(int)language]) };
                FromLanguage.Add(model);
                // Automatic detection is only meaningful as a source, so AUTO stays out of the
                // target list.
                if (language != TranslateLanguage.AUTO)
                {
                    ToLanguage.Add(model);
                }
            }
            // Enum.GetValues returns values in numeric order, so the first source item is the
            // first enum value, AUTO going by the key list.
            SelectFromLanguage = FromLanguage.First();
            // First throws if CH is missing, so the enum must keep CH.
            SelectToLanguage = ToLanguage.First(l => l.Language == TranslateLanguage.CH);

            // RelayCommand re-reads these conditions only when RaiseCanExecuteChanged is called,
            // which Translate does around each run.
            TranslateCommand = new RelayCommand(Translate, () => !IsTranslating);
            DownloadCommand = new RelayCommand(Download, () => !string.IsNullOrEmpty(ResultLink));
        }
        #endregion

        #region 方法
        private async void Translate()
        {
            if (string.IsNullOrEmpty(FilePath) || !File.Exists(FilePath))
            {
                CUI.ShowNoticeMessageBox("请先打开PDF文件！");
                return;
            }

            IsTranslating = true;
            // An earlier link is cleared, so a failed run leaves no stale link.
            ResultLink = "";
            Message = "翻译中…";
            TranslateCommand.RaiseCanExecuteChanged();
            try
            {
                // The enum names are passed as they are, and TranslateDocmuent lower-cases them.
                var result = await BaiduFileTrtanslateApiTool.TranslateDocmuent(FilePath, SelectFromLanguage.Language.ToString(), SelectToLanguage.Language.ToString());
                ResultLink = result.Item1 ? result.Item2 : "";
                Message = result.Item1 ? "翻译完成" : result.Item2;
            }
            finally
            {
                // This runs even if the call throws, so the button is always enabled again.
                IsTranslating = false;
                TranslateCommand.RaiseCanExecuteChanged();
                DownloadCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Opens the link in the browser, which downloads the translated PDF.
        /// </summary>
        private void Download()
        {
            // On .NET Framework, Process.Start uses the shell for a URL string, so the default
            // browser opens it.
            Process.Start(ResultLink);
        }
        #endregion
    }
}
