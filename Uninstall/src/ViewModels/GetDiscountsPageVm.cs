/*
 * Discount-offer page model that shows a price and a counter of people who claimed the offer. The
 * counter starts at the stored count plus 10 to 199, then grows by 1 or 2 at random intervals of 1
 * to 9 seconds, and each new value is saved to TempConfig. The discount command finds the
 * installed app folder, first from the "--app-location" option and then from the registry. It then
 * runs the app's exe with "--uninstall-act" and exits the uninstaller.
 */
using System;
using System.IO;
using System.Windows.Input;
using System.Windows.Threading;
using Newtonsoft.Json;
using CamoryUI;
using Uninstall.Configs;
using Uninstall.Models;
using Uninstall.Pages;
using Uninstall.Utils;

namespace Uninstall.ViewModels
{
    public class GetDiscountsPageVm : UninstallPageVm
    {
        /// <summary>
        /// Backing field for ClaimedCount, also mirrored into TempConfig.Instance.ClaimedCount.
        /// </summary>
        private int _claimedCount;

        private double _price = 9;

        /// <summary>
        /// Null whenever the timer is stopped: StartClaimedCountTimer creates it and
        /// StopClaimedCountTimer discards it.
        /// </summary>
        private DispatcherTimer _claimedCountTimer;

        /// <summary>
        /// 促销价（元）
        /// </summary>
        public double Price
        {
            get { return _price; }
            set { SetValue(ref _price, value); }
        }

        /// <summary>
        /// 已领取优惠的人数
        /// </summary>
        public int ClaimedCount
        {
            get { return _claimedCount; }
            set { SetValue(ref _claimedCount, value); }
        }

        public ICommand GetDiscountsCommand => EnsureCommand(GetDiscounts);

        public GetDiscountsPageVm()
        {
            // Stored 100 plus a random 57 gives 157, which is written back at once so the next
            // page instance starts from it.
            this.ClaimedCount = TempConfig.Instance.ClaimedCount + new Random().Next(10, 200);
            TempConfig.Instance.ClaimedCount = ClaimedCount;
            // Started from the constructor, so the counter keeps ticking until
            // StopClaimedCountTimer is called.
            this.StartClaimedCountTimer();
            // GetUninstallDynamicPrice always returns 9, the same value as the field default.
            Price = this.GetUninstallDynamicPrice();


        }



        public double GetUninstallDynamicPrice()
        {
            return 9;
        }


        public virtual void GetDiscounts()
        {
            // The command-line folder takes precedence; the registry is read only when it is null,
            // empty or whitespace.
            var dir = CommandArgs.Value?.AppLocation;

            if (string.IsNullOrWhiteSpace(dir))
            {
                var info = RegistryHelper.GetProductInfo(AppInfo.Instance.ProductCode, AppInfo.Instance.RegistryHive, AppInfo.Instance.RegistryView);
                dir = info?.InstallLocation;
                if (string.IsNullOrWhiteSpace(dir))
                {
                    CUI.ShowWarningMessageBox(CUI.GetLang("L_Msg_NotFoundInstalledApp"));
                    return;
                }
            }

            string file;
            // Path.Combine throws on invalid path characters, and that case is reported the same
            // as a missing install.
            try
            {
                file = Path.Combine(dir, AppInfo.Instance.AppExeName);
            }
            catch
            {
                CUI.ShowWarningMessageBox(CUI.GetLang("L_Msg_NotFoundInstalledApp"));
                return;
            }

            // The launch result is ignored, and the uninstaller exits either way.
            ProcessHelper.TryRun(file, "--uninstall-act", false);


            UninstallProgressVm.Instance.Exit();
        }

        public void StartClaimedCountTimer()
        {
            // The lock serializes create, reset and stop, which all touch _claimedCountTimer;
            // ticks themselves run on the dispatcher thread.
            lock (this)
            {
                // A second call while a timer exists does nothing, so only one timer runs.
                if (_claimedCountTimer == null)
                {
                    _claimedCountTimer = new DispatcherTimer();
                    _claimedCountTimer.Interval = this.GetClaimedCountTimerInterval();
                    _claimedCountTimer.Tick += this.ClaimedCountTimer_Tick;
                    _claimedCountTimer.Start();
                }
            }
        }

        private void ResetClaimedCountTimer()
        {
            lock (this)
            {
                if (_claimedCountTimer != null)
                {
                    _claimedCountTimer.Stop();
                    // Stopping, setting a new interval and restarting makes each wait a fresh
                    // random 1 to 9 seconds, measured from this tick.
                    _claimedCountTimer.Interval = this.GetClaimedCountTimerInterval();
                    _claimedCountTimer.Start();
                }
            }
        }

        public void StopClaimedCountTimer()
        {
            lock (this)
            {
                if (_claimedCountTimer != null)
                {
                    _claimedCountTimer.Stop();
                    // Unhooking the handler and clearing the field lets a later
                    // StartClaimedCountTimer build a new timer without double ticks.
                    _claimedCountTimer.Tick -= this.ClaimedCountTimer_Tick;
                    _claimedCountTimer = null;
                }
            }
        }

        private TimeSpan GetClaimedCountTimerInterval()
        {
            // Next(1, 10) excludes the upper bound, so the wait is 1 to 9 whole seconds.
            var seconds = new Random().Next(1, 10);
            return TimeSpan.FromSeconds(seconds);
        }

        private void ClaimedCountTimer_Tick(object sender, EventArgs e)
        {
            this.ResetClaimedCountTimer();
            // Next(1, 3) yields 1 or 2, so 157 becomes 158 or 159 and is persisted immediately.
            this.ClaimedCount += new Random().Next(1, 3);
            TempConfig.Instance.ClaimedCount = ClaimedCount;
        }
    }

}
