/*
 * Runs the application's startup sequence for logging, dependency registration, app configuration,
 * analytics, login, payment and the purchase window, and reacts when a purchase window closes.
 * InitDataSource does the setup in a fixed order: app configuration is applied before analytics
 * start, and login is attempted before the payment providers and event handlers are wired. The
 * login flow depends on an A/B test value read after analytics have been initialised. Which
 * purchase window type gets registered depends on the publish channel and, for the Microsoft
 * channel, on the UI culture. When a purchase window closes without a successful payment, the
 * handler asks PayHelper to show the close-retention window.
 */
using CamoryUI;
using Torlavex.AppBase;
using Torlavex.AppBase.Account;
using Torlavex.AppBase.Data;
using Torlavex.AppBase.Pay;
using Torlavex.Common;
using Torlavex.Models.App;
using TorlaVex.AccountPay.View;
using TorlaVex.AccountPay.ViewModel;
using TorlaVex.AnalysisReport;
using TorlaVex.Config;
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace TorlaVex.AccountPay
{
    /// <summary>
    /// 账号登录类
    /// </summary>
    public class AccountHelper : UIVm
    {
        /// <summary>
        /// Shared lock that guards creation of the single instance.
        /// </summary>
        private static readonly object lockObject = new object();
        static private AccountHelper instance = null;
        public static AccountHelper Instance
        {
            get
            {
                // The outer null check skips the lock once the instance exists. The inner check
                // stops two threads that both saw null from each building an instance.
                if (instance == null)
                {
                    lock (lockObject)
                    {
                        if (instance == null)
                        {
                            instance = new AccountHelper();
                        }
                    }
                }
                return instance;
            }
        }
        /// <summary>
        /// The registrations are nested, so the account manager is registered first, then the data
        /// manager, then the payment manager. The result of each call is passed into the next one.
        /// </summary>
        public async Task InitDataSource()
        {
            // 初始化日志模块
            AppManager.Current.EnabledDevLogs();
            TorlavexDev.Logger.Info("程序启动", "OnStartup");
            // 初始化 Ioc
            AppIocEx.RegisterPaymentManager<PaymentManager>(AppIocEx.RegisterDataManager<DataManager>(AppIocEx.RegisterAccountManager<AccountManager>(AppManager.Current.Ioc)));
            // 配置APP信息
            var appInfo = new AppInfo()
            {
                AppIcon = AccountConfig.AppIcon,
                AppName = AccountConfig.AppName,
                Version = System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(),
                Package = AccountConfig.PackageName,
                Platform = AccountConfig.PackageChannel,
                TorlavexApiKey = AccountConfig.AuthKey,
            };
            // On the BaoZhi channel only the package name and API key are swapped for their
            // channel-specific values. Platform keeps the BaoZhi channel value.
            if( AccountConfig.PackageChannel == PublishPlatform.BaoZhiChannel)
            {
                appInfo.Package = AccountConfig.PackageName_BZ;
                appInfo.TorlavexApiKey = AccountConfig.AuthKey_BZ;
            }
            // The configuration is applied before analytics are initialised and before the A/B
            // test value is read below.
            AppManager.Current.SetAppConfig(new Torlavex.AppBase.AppConfig()
            {
                AppInfo = appInfo,
                ABTestConfig = new ABTestConfig()
                {
                    DownloadUrl = "https://config.example/pc-config/CAJReader/CAJReader_ABTest_V2.0.json"
                },
                SemInstallerNameFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    AccountConfig.PackageName, "Configs", "DownExeName.txt"),
                SemApiConfigUrl = "https://config.example/pc-config/CAJReader/CAJReader_Install-Config.json",
            });
            // 初始化AppApi
            await AppManager.Current.InitAnalysisAsync();
            // The comparison with "b" is case-sensitive, and any other value takes the else
            // branch. Variant "b" also registers device-ID login and auto-logs in with whichever
            // of the cached login or the device ID has the better membership. The other variant
            // uses only WeChat/Alipay login with plain auto-login.
            if (ABTestManager.ABTestAccountHelper.WxDeviceTest.Equals("b"))
            {
                //微信微端登录
                WxAliAccountEx.RegisterWxAliAccount(AppManager.Current.Account, options =>
                {
                    options.EnabledTrialCodeLogin = true;
                });
                //设备ID登录
                TorlavexDeviceAccountEx.RegisterTorlavexDeviceAccount(AppManager.Current.Account);
                // 使用微信/支付宝登录
                WxAliAccountEx.UseWxAliAccount(AppManager.Current.Account);
                //使用设备ID的会员信息
                TorlavexDeviceAccountEx.EnableUsingTorlavexDeviceVipInfo(AppManager.Current.Account, false);

                //尝试：本地登录和设备ID之间 哪一个对应会员到账户多的账号登录
                await TorlavexDeviceAccountEx.TryAutoLoginWithCacheOrTorlavexDeviceAsync(AppManager.Current.Account);
            }
            else
            {
                //微信微端登录
                WxAliAccountEx.RegisterWxAliAccount(AppManager.Current.Account, options =>
                {
                    options.EnabledTrialCodeLogin = true;
                });
                // 使用微信/支付宝登录
                WxAliAccountEx.UseWxAliAccount(AppManager.Current.Account);

                await AccountManagerEx.TryAutoLoginAsync(AppManager.Current.Account);
            }

            // The platform here comes from the AppInfo built above. Only the Baidu and Huawei
            // channels get the member trial.
            if(AppManager.Current.AppInfo.Platform== PublishPlatform.BaiduChannel || AppManager.Current.AppInfo.Platform == PublishPlatform.HuaWeiChannel)
            {
                //启用会员试用
                TrialCodeAccountEx.EnabledVipTrial(AppManager.Current.Account);
            }

            // 支付配置
            // 自动查询扫码支付状态
            AppManager.Current.Payment.AutoQueryQrcodePayState();
            // 微信扫码支付
            WxPayEx.RegisterWxQrcodePay(AppManager.Current.Payment, new WxQrcodePayConfig() { AppId = AccountConfig.WechatAppId });
            // 支付宝扫码支付
            AliPayEx.RegisterAliQrcodePay(AppManager.Current.Payment, new AliQrcodePayConfig() { AppId = AccountConfig.AliAppId });

            // These handlers are attached after auto-login has completed, so a login state change
            // made during auto-login does not reach them.
            AppManager.Current.Account.LoginStateChanged += Account_LoginStateChanged;
            AppManager.Current.Payment.GoodsWindowLoading += Payment_GoodsWindowLoading;
            AppManager.Current.Payment.GoodsWindowLoaded += Payment_GoodsWindowLoaded;
            AppManager.Current.Payment.GoodsWindowClosed += Payment_GoodsWindowClosed;
            // Non-Microsoft channels always register VipProductsControl. On the Microsoft channel
            // only a UI culture of exactly "zh-CN" gets it. For example, "zh-TW" or "en-US" gets
            // MicrosoftVipControl.
            if (AppManager.Current.AppInfo.Platform != Torlavex.Models.App.PublishPlatform.MicrosoftChannel)
            {
                // 注册商品窗体
                AppManager.Current.Payment.RegisterGoodsWindow(typeof(View.VipProductsControl), typeof(ViewModel.VipProductsViewModel));
            }
            else
            {
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
                {
                    AppManager.Current.Payment.RegisterGoodsWindow(typeof(View.VipProductsControl), typeof(ViewModel.VipProductsViewModel));
                }
                else
                {
                    AppManager.Current.Payment.RegisterGoodsWindow(typeof(View.MicrosoftVipControl), typeof(ViewModel.MicrosoftVipViewModel));
                }
            }
        }

        /// <summary>
        /// The close-retention window opens only when the user is not VIP, the payment did not
        /// succeed, and the closed window's type is exactly VipProductsControl. A subclass does not
        /// match. On the Microsoft channel the UI culture must also be "zh-CN".
        /// </summary>
        private void Payment_GoodsWindowClosed(object sender, Torlavex.AppBase.GoodsWindowClosedEventArgs e)
        {
            if (!PayHelper.Instance.IsVip)
            {

                if (AccountConfig.PackageChannel == PublishPlatform.MicrosoftChannel)
                {
                    if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name == "zh-CN")
                    {
                        if (!e.PaySuccess && e.Window.GetType() == typeof(View.VipProductsControl) && !AppManager.Current.Account.User.IsVip)
                        {
                            (PayHelper.Instance).ShowCloseRetention();
                        }
                    }
                }
                else
                {
                    if (!e.PaySuccess && e.Window.GetType() == typeof(View.VipProductsControl) && !AppManager.Current.Account.User.IsVip)
                    {
                        (PayHelper.Instance).ShowCloseRetention();
                    }
                }
            }
        }

        private void Payment_GoodsWindowLoaded(object sender, Torlavex.AppBase.GoodsWindowLoadEventArgs e)
        {

        }

        private void Payment_GoodsWindowLoading(object sender, Torlavex.AppBase.GoodsWindowLoadEventArgs e)
        {

        }

        private void Account_LoginStateChanged(object sender, EventArgs e)
        {
        }
        #region UI
        /// <summary>
        /// An analytics event is reported first, then the account's user window opens with the
        /// application's main window as its owner.
        /// </summary>
        public void ShowUserInfoView(string Onwer = "Main")
        {
            AnalysisReportHelper.Report_UserInfoPopup();
            AppManager.Current.Account.ShowUserWindow(Application.Current.MainWindow);
        }
        #endregion
    }
}
