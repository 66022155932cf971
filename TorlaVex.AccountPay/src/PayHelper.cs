/*
 * Singleton view model that exposes login and VIP state for binding and opens the VIP purchase,
 * close-retention, uninstall-retention, prompt and rating windows. The constructor subscribes to
 * AppManager.Current.Account, so the account must be available when Instance is first read.
 * Account events raise change notifications for IsLogin and IsVip so that bindings re-read them.
 * Most windows are opened through Application.Current.Dispatcher, and the purchase windows go
 * through AppManager.Current.Payment. Exceptions from the purchase windows are caught and dropped.
 */
using GalaSoft.MvvmLight;
using Torlavex.AppBase;
using System;
using HandyControl.Controls;
using TorlaVex.Config;
using Torlavex.Common;
using Torlavex.Models.App;
using TorlaVex.AnalysisReport;
using TorlaVex.AccountPay.View;
using TorlaVex.AccountPay.ViewModel;
using HandyControl.Tools.Extension;
using System.Linq;
using Torlavex.UI;
using System.Windows.Threading;
using Torlavex.UI.Widget;
using System.Windows;
using Torlavex.AppBase.Common;

namespace TorlaVex.AccountPay
{
    /// <summary>
    /// 支付配置类-AccountDemo
    /// </summary>
    public class PayHelper : ViewModelBase
    {
        private static readonly object lockObject = new object();
        static private PayHelper instance = null;
        /// <summary>
        /// False when there is no current user.
        /// </summary>
        public bool IsVip => AppManager.Current.Account.User?.IsVip ?? false;

        public bool IsLogin => AppManager.Current.Account.IsLogin;
        //联合打包渠道
        public bool IsLenovoIntermodalPack => AccountConfig.PackageChannel == PublishPlatform.LenovoIntermodalChannel;
        //联合打包渠道
        public bool IsIntermodal => AccountConfig.PackageChannel == PublishPlatform.TorlavexPackChannel || AccountConfig.PackageChannel == PublishPlatform.LenovoIntermodalChannel;

        public static PayHelper Instance
        {
            get
            {
                // Same double-checked locking as AccountHelper.Instance: the lock is taken only
                // while no instance exists.
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        if (instance == null)
                        {
                            instance = new PayHelper();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Either event can change both login and VIP state, so both handlers notify both
        /// properties.
        /// </summary>
        private void Account_UserChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(IsLogin));
            RaisePropertyChanged(nameof(IsVip));
        }

        private void Account_LoginStateChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(IsLogin));
            RaisePropertyChanged(nameof(IsVip));
        }

        /// <summary>
        /// A plain field, so changing it raises no property change notification.
        /// </summary>
        public bool GiveUpUninstall = false;


        #region 弹框
        public PayHelper()
        {
            AppManager.Current.Account.LoginStateChanged += Account_LoginStateChanged;
            AppManager.Current.Account.UserChanged += Account_UserChanged;
        }

        /// <summary>
        /// PaySource is used both as the window's page source and as the view model's Source. The
        /// owner is looked up by Name among the open windows. If none matches, the default goods
        /// window opens without these settings or the source. The view model is passed as a
        /// factory, and any exception is swallowed.
        /// </summary>
        public void ShowVipView(string source, string PaySource, string owener = "Main")
        {
            try
            {
                var settings = new GoodsWindowSettings
                {
                    PageSource = PaySource,
                    IsMaskOverlayVisibleOnOwnerWindow = true //是否要给所有者窗口垫上模板
                };
                AnalysisReportHelper.Report_OpenVipPage(source);
                // Invoke runs synchronously on the UI thread, which is where
                // Application.Current.Windows and the UI culture are read.
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    try
                    {
                        var window = Application.Current.Windows.OfType<System.Windows.Window>().FirstOrDefault(w => w.Name == owener);
                        if (window != null)
                        {
                            //微软商店
                            if (AccountConfig.PackageChannel == PublishPlatform.MicrosoftChannel)
                            {
                                // The culture read here is the UI thread's, because this code runs
                                // inside the dispatcher call.
                                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
                                {
                                    AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(View.VipProductsControl), () => new ViewModel.VipProductsViewModel
                                    {
                                        Source = PaySource
                                    }, window, settings);
                                }
                                else
                                {
                                    AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(View.MicrosoftVipControl), () => new ViewModel.MicrosoftVipViewModel
                                    {
                                        Source = PaySource
                                    }, window, settings);
                                }
                            }
                            else
                            {
                                AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(View.VipProductsControl), () => new ViewModel.VipProductsViewModel
                                {
                                    Source = PaySource
                                }, window, settings);
                            }
                        }
                        else
                        {
                            AppManager.Current.Payment.OpenGoodsWindow();
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
            }
            catch (Exception)
            {
            }
        }

        public void ShowCloseRetention(string owener = "Main")
        {
            try
            {
                // The same "VIP关闭挽留" string is used as both the page source and the view model's
                // Source.
                var settings = new GoodsWindowSettings
                {
                    PageSource = "VIP关闭挽留",
                    IsMaskOverlayVisibleOnOwnerWindow = true //是否要给所有者窗口垫上模板
                };       
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    // Owned by the main window, with a mask shown over it while open.
                    AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(View.CloseRetentionControl), () => new ViewModel.CloseRetentionViewModel
                    {
                        Source = "VIP关闭挽留",
                    }, Application.Current.MainWindow, settings);
                });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the result of OpenCustomGoodsWindow, or false if it throws. It passes no owner
        /// and no settings, and it does not go through the dispatcher.
        /// </summary>
        public bool ShowUninstallRetention()
        {
            try
            {
                return AppManager.Current.Payment.OpenCustomGoodsWindow(typeof(View.UninstallRetentionPage), typeof(ViewModel.UninstallRetentionVm), null, null);
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// 引流提示
        /// </summary>
        /// <param name="source">上报参数</param>
        /// <param name="reason">VIP功能提示原因</param>
        public void ShowPopUpView(string source, string reason, string OwnerWindow = "Main")
        {
            // When this setting is on, nothing is shown and nothing is reported.
            if (SettingConfig.CopyViewNotRemind)
            { }
            else
            {
                AnalysisReportHelper.ReportLoadPage("Vip限制窗", source);
                Application.Current.Dispatcher?.Invoke(() =>
                {
                    // The dialog is shown on the window identified by the OwnerWindow token, and
                    // its view model receives the reason, the source and the owner before display.
                    var control = DialogExtension.Initialize<PopUpPromptViewModel>(Dialog.Show<PopUpPromptUserControl>(OwnerWindow), v =>
                    {
                        v.VipReason = reason;
                        v.OpenVipSource = source;
                        v.OwnerWindow = OwnerWindow;
                    });
                    // The result task is not awaited, so the dispatcher call returns as soon as
                    // the dialog is shown.
                    control.GetResultAsync<bool>();
                });
            }
        }
        /// <summary>
        /// Unlike ShowPopUpView, this checks no setting, so the report and the rating dialog happen
        /// on every call.
        /// </summary>
        public void ShowPopUpScoreView(string source, string OwnerWindow = "Main")
        {
            AnalysisReportHelper.ReportLoadPage("引导评分", source);
            Application.Current.Dispatcher?.Invoke(() =>
            {
                Dialog.Show<ScoreControl>(OwnerWindow).GetResultAsync<bool>();
            });
        }
    }
}
