/*
 * Backs the window that extracts text from an image, or extracts and translates it, holding the
 * image, its file path, the result text and the progress state as bindable properties. The host
 * sets CurrentIdentifyType and OcrImage before calling InitData, which titles the window and
 * starts recognition when an image is already there; Loaded fills the language lists and
 * subscribes to account changes, and Cleanup unsubscribes. StartIdentify limits non-VIP users to
 * three runs with a counter in SettingConfig and hands the work to OcrManager or the image
 * translation tool. IsShowAllContent decides whether a non-VIP user sees the whole result, while
 * copying and exporting are open to VIP accounts only.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using TorlaVex.Config;
using TorlaVex.Tool.Utils;
using Newtonsoft.Json;
using RestSharp;
using ScreenshotTranslation.Enums;
using ScreenshotTranslation.Manager;
using ScreenshotTranslation.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Media;
using TorlaVex.AnalysisReport;

namespace ScreenshotTranslation.ViewModel
{
    public class OcrTranslationViewModel : ViewModelBase
    {
        private ImageSource _ocrImage;

        /// <summary>
        /// Each setter raises PropertyChanged with the name as a literal, so a rename must change
        /// the string too; no equality check is made, so assigning the same value still notifies.
        /// </summary>
        public ImageSource OcrImage
        {
            get => _ocrImage;
            set
            {
                _ocrImage = value;
                this.RaisePropertyChanged("OcrImage");
            }
        }
        /// <summary>
        /// Translation reads the image from this path, while plain OCR uses OcrImage directly.
        /// </summary>
        private string _ocrImagePath;

        public string OcrImagePath
        {
            get => _ocrImagePath;
            set
            {
                _ocrImagePath = value;
                this.RaisePropertyChanged("OcrImagePath");
            }
        }

        private string _resultText;

        public string ResultText
        {
            get => _resultText;
            set
            {
                _resultText = value;
                this.RaisePropertyChanged("ResultText");
            }
        }

        private IdentifyProcess _currentIdentifyProcess = IdentifyProcess.None;

        /// <summary>
        /// Setting IdentifySucceed for a non-VIP user hides the full result; StartIdentify may
        /// reveal it right after when the text is short. Other states leave IsShowAllContent alone.
        /// </summary>
        public IdentifyProcess CurrentIdentifyProcess
        {
            get => _currentIdentifyProcess;
            set
            {
                _currentIdentifyProcess = value;
                this.RaisePropertyChanged("CurrentIdentifyProcess");

                if (CurrentIdentifyProcess == IdentifyProcess.IdentifySucceed)
                {
                    if(!Torlavex.AppBase.AppManager.Current.Account.User.IsVip)
                    {
                        IsShowAllContent = false;
                    }
                }
            }
        }

        private IdentifyType _currentIdentifyType = IdentifyType.OCR_Normal;
        public IdentifyType CurrentIdentifyType
        {
            get => _currentIdentifyType;
            set
            {
                _currentIdentifyType = value;
                this.RaisePropertyChanged("CurrentIdentifyType");
            }
        }

        /// <summary>
        /// Source languages: AUTO followed by the 20 languages, filled only by Loaded in translate
        /// mode.
        /// </summary>
        public ObservableCollection<TranslateLanguageModel> FormLanguage { get; set; } = new ObservableCollection<TranslateLanguageModel>();

        private TranslateLanguageModel _selectFromLanguage;

        /// <summary>
        /// Must be chosen, like SelectToLanguage, before a translate run; a null one throws inside
        /// StartIdentify's try and ends in IdentifyFail.
        /// </summary>
        public TranslateLanguageModel SelectFromLanguage
        {
            get => _selectFromLanguage;
            set
            {
                _selectFromLanguage = value;
                this.RaisePropertyChanged("SelectFromLanguage");
            }
        }

        /// <summary>
        /// Target languages: the same 20 entries without AUTO, sharing the instances held in
        /// FormLanguage.
        /// </summary>
        public ObservableCollection<TranslateLanguageModel> ToLanguage { get; set; } = new ObservableCollection<TranslateLanguageModel>();

        private TranslateLanguageModel _selectToLanguage;

        public TranslateLanguageModel SelectToLanguage
        {
            get => _selectToLanguage;

            set
            {
                _selectToLanguage = value;
                this.RaisePropertyChanged("SelectToLanguage");
            }
        }

        /// <summary>
        /// Starts true; the process setter or VipState_Changed can set it false, and DeleteImage, a
        /// short result or becoming VIP set it true again.
        /// </summary>
        private bool _isShowAllContent = true;
        public bool IsShowAllContent
        {
            get => _isShowAllContent;
            set
            {
                _isShowAllContent = value;
                this.RaisePropertyChanged("IsShowAllContent");
            }
        }

        /// <summary>
        /// Set by InitData from CurrentIdentifyType and used as the label in analytics reports and
        /// VIP prompts.
        /// </summary>
        private string _winTitle;

        public string WinTitle
        {
            get => _winTitle;
            set
            {
                _winTitle = value;
                this.RaisePropertyChanged("WinTitle");
            }
        }

        public RelayCommand StartIdentifyCommand { get; set; }
        public RelayCommand ImportImageCommand { get; set; }
        public RelayCommand Export2FileCommand { get; set; }
        public RelayCommand CopyStrCommand { get; set; }
        public RelayCommand DeleteImageCommand { get; set; }

        public RelayCommand LoadedCommand { get; set; }

        public RelayCommand OpenVipCommand { get; set; }
        public OcrTranslationViewModel()
        {
            StartIdentifyCommand = new RelayCommand(StartIdentify);
            ImportImageCommand = new RelayCommand(ImportImage);
            Export2FileCommand = new RelayCommand(Export2File);
            CopyStrCommand = new RelayCommand(CopyStr);
            DeleteImageCommand = new RelayCommand(DeleteImage);
            LoadedCommand = new RelayCommand(Loaded);
            OpenVipCommand = new RelayCommand(OpenVip);
        }

        private void OpenVip()
        {
            // Opens the VIP view with a label built from the window title; no state here changes.
            TorlaVex.AccountPay.PayHelper.Instance.ShowVipView($"{WinTitle}-遮挡", "OCR/翻译功能遮挡", "Main");
        }

        /// <summary>
        /// The window calls this when it closes, so the account no longer holds this view model;
        /// Loaded subscribes again.
        /// </summary>
        public override void Cleanup()
        {
            Torlavex.AppBase.AppManager.Current.Account.UserChanged -= VipState_Changed;
            base.Cleanup();
        }

        /// <summary>
        /// Reports the load, then re-subscribes to UserChanged; removing before adding keeps a
        /// single handler if Loaded runs more than once.
        /// </summary>
        private void Loaded()
        {
            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "Load", "", "", "");

            Torlavex.AppBase.AppManager.Current.Account.UserChanged -= VipState_Changed;
            Torlavex.AppBase.AppManager.Current.Account.UserChanged += VipState_Changed;


            // Only translate mode needs languages, so CurrentIdentifyType must be set before the
            // view loads; each Loaded in this mode adds the entries again.
            if (CurrentIdentifyType == IdentifyType.OCR_Translate)
            {
                var tempModel = new List<TranslateLanguageModel>()
                {
                    new TranslateLanguageModel(){Language=TranslateLanguage.EN,LanguageDesc=CamoryUI.CUI.GetLang("Translation_English")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.CH,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Chinese")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.JP,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Japanese")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.KOR,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Korean")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.PT,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Portuguese")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.FRA,LanguageDesc=CamoryUI.CUI.GetLang("Translation_French")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.DE,LanguageDesc=CamoryUI.CUI.GetLang("Translation_German")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.IT,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Italian")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.SPA,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Spanish")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.RU,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Russian")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.NL,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Dutch")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.MAL,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Malay")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.DAN,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Danish")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.SWE,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Swedish")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.IDN,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Indonesian")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.PL,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Polish")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.ROM,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Romanian")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.EL,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Greek")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.TR,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Turkish")},
                    new TranslateLanguageModel(){Language=TranslateLanguage.HU,LanguageDesc=CamoryUI.CUI.GetLang("Translation_Hungarian")}
                };
                // AUTO is offered only as a source, so it goes into FormLanguage ahead of the
                // shared list.
                this.FormLanguage.Add(new TranslateLanguageModel() { Language = TranslateLanguage.AUTO, LanguageDesc = CamoryUI.CUI.GetLang("Translation_AutomaticDetection") });
                foreach (var item in tempModel)
                {
                    this.FormLanguage.Add(item);
                }
                foreach (var item in tempModel)
                {
                    this.ToLanguage.Add(item);
                }
            }
        }

        private void VipState_Changed(object sender, EventArgs e)
        {
            // The event must pass the User as sender. Becoming VIP reveals the full result, and a
            // non-VIP user gets it hidden even when no result is shown.
            var user = (Torlavex.Models.App.User)sender;
            IsShowAllContent = user.IsVip;
        }

        /// <summary>
        /// Call after setting CurrentIdentifyType and, if any, OcrImage. In translate mode a preset
        /// image is first saved as JPEG under AccountConfig.TranslatePath with a GUID name, since
        /// the translation tool takes a file path.
        /// </summary>
        public void InitData()
        {
            switch (CurrentIdentifyType)
            {
                case IdentifyType.OCR_Normal:
                    WinTitle = CamoryUI.CUI.GetLang("TextExtraction");
                    break;
                case IdentifyType.OCR_Translate:
                    WinTitle = CamoryUI.CUI.GetLang("ImageTranslation");
                    break;
                default:
                    break;
            }

            if (OcrImage != null)
            {
                switch (CurrentIdentifyType)
                {
                    case IdentifyType.OCR_Normal:
                        StartIdentify();
                        break;
                    case IdentifyType.OCR_Translate:
                        OcrImagePath = Path.Combine(AccountConfig.TranslatePath, Guid.NewGuid().ToString());
                        ImageSourceHelper.SaveImageSourceAsJpeg(OcrImage, OcrImagePath);
                        StartIdentify();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the window to its empty state, including the full-content flag, so the next
        /// result starts unhidden.
        /// </summary>
        public void DeleteImage()
        {
            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "删除图片");
            OcrImage = null;
            ResultText = "";
            OcrImagePath = "";
            CurrentIdentifyProcess = IdentifyProcess.None;
            IsShowAllContent = true;
        }

        /// <summary>
        /// 复制信息
        /// </summary>
        private void CopyStr()
        {
            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "复制");
            // Copy is VIP-only; other users get the purchase view and nothing reaches the
            // clipboard.
            if (!Torlavex.AppBase.AppManager.Current.Account.User.IsVip)
            {
                TorlaVex.AccountPay.PayHelper.Instance.ShowVipView($"{WinTitle}-复制", "复制功能", "OcrTranslationWin");
            }
            else
            {
                Clipboard.SetText(ResultText);
                CamoryUI.CUI.ShowMessageBox("复制成功！");
            }
        }

        /// <summary>
        /// 导出到文本
        /// </summary>
        private void Export2File()
        {
            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "导出文件");
            if (!Torlavex.AppBase.AppManager.Current.Account.User.IsVip)
            {
                TorlaVex.AccountPay.PayHelper.Instance.ShowVipView($"{WinTitle}-导出", "导出功能", "OcrTranslationWin");
            }
            else
            {
                var dialog = new Microsoft.Win32.SaveFileDialog();
                dialog.Filter = "Txt files (*.txt)|*.txt";
                // Suggested name is the app name plus local time as yyyyMMddHHmmss and .txt;
                // File.WriteAllText replaces any file already at the chosen path.
                dialog.FileName = AccountConfig.AppName + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (dialog.ShowDialog() == true)
                {
                    var savePath = dialog.FileName;
                    File.WriteAllText(savePath, ResultText);
                    CamoryUI.CUI.ShowMessageBox("导出成功！");
                }
            }

        }

        /// <summary>
        /// 导入图片
        /// </summary>
        private void ImportImage()
        {
            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "导入图片");
            var dialog = new Microsoft.Win32.OpenFileDialog()
            {
                Filter = "Image files (*.jpg, *.jpeg, *.png)|*.jpg;*.jpeg;*.png",
                Title = "Select an Image"
            };

            if (dialog.ShowDialog() == true)
            {
                var filePath = dialog.FileName;
                // OcrImagePath keeps the original file, so a translate run sends that file rather
                // than a JPEG copy.
                OcrImage = ImageSourceHelper.GetBitImageSource(filePath);
                OcrImagePath = filePath;
            }
        }

        public void StartIdentify()
        {
            // The async lambda is taken as an Action, so Invoke returns once it reaches its first
            // await and the rest continues on the UI thread; with a null Dispatcher nothing runs.
            Application.Current.Dispatcher?.Invoke(async () =>
            {
                if (OcrImage == null)
                {
                    CamoryUI.CUI.ShowNoticeMessageBox("请先选择图片！");
                    return;
                }

                // Non-VIP users get three runs in total: with the counter at 0, 1 and 2 the run
                // goes ahead and it ends at 3, so the fourth attempt opens the purchase view. The
                // counter rises before recognition, so failed runs count too.
                if (!Torlavex.AppBase.AppManager.Current.Account.User.IsVip)
                {
                    if (SettingConfig.UseIdentifyTimes >= 3)
                    {
                        TorlaVex.AccountPay.PayHelper.Instance.ShowVipView($"{WinTitle}-开始识别", "OCR识别功能 ", "OcrTranslationWin");
                        return;
                    }

                    SettingConfig.UseIdentifyTimes += 1;
                }

                try
                {
                    AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "开始识别");

                    // Progress is reported with "2" here and "3" in finally, so the closing report
                    // goes out on every path past the guards.
                    AnalysisReportHelper.Report_IdentifyTranslationProcess(CurrentIdentifyType.ToString(), "2");
                    CurrentIdentifyProcess = IdentifyProcess.Identifying;

                    Tuple<bool, string> data = null;

                    switch (CurrentIdentifyType)
                    {
                        case IdentifyType.OCR_Normal:
                            data = OcrManager.RecognizeAllPhoto(OcrImage);

                            // ResultText takes Item2 whether it holds text or an error message.
                            ResultText = data.Item2;
                            break;
                        case IdentifyType.OCR_Translate:
                            // Enum names such as EN are sent as the language codes.
                            data = await Tools.BaiduTranslateApiTool.TranslateImage(OcrImagePath, SelectFromLanguage.Language.ToString(), SelectToLanguage.Language.ToString());

                            ResultText = data.Item2;
                            break;
                        default:
                            break;
                    }

                    // data stays null only for an identify type neither case handles.
                    if (data != null)
                    {
                        if (data.Item1)
                        {
                            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "识别完成", "成功");
                        }
                        else
                        {
                            AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "识别完成", "失败", data.Item2);
                        }
                    }
                    else
                    {
                        AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "识别完成", "失败", "未能识别类型");
                    }

                    // Set even when data.Item1 is false, so failure then shows only in ResultText
                    // and the report; the setter also hides content for non-VIP users.
                    CurrentIdentifyProcess = IdentifyProcess.IdentifySucceed;

                    // Short results are always shown in full: 150 characters turns the flag back
                    // to true, while with 500 a non-VIP user keeps the hidden view. A null
                    // ResultText throws here and lands in the catch.
                    if (ResultText.Length < 200)
                    {
                        IsShowAllContent = true;
                    }
                }
                catch (Exception ex)
                {
                    AnalysisReportHelper.Report_IdentifyTranslation(WinTitle, "识别完成", "失败", ex.Message);
                    // Failure state and message replace any earlier result text.
                    CurrentIdentifyProcess = IdentifyProcess.IdentifyFail;
                    ResultText = "异常：" + ex.Message + ",请联系客服";
                }
                finally
                {
                    AnalysisReportHelper.Report_IdentifyTranslationProcess(CurrentIdentifyType.ToString(), "3");
                }
            });
        }
    }
}
