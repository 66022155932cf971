/*
 * Tests the account and payment code that loads without WPF: PayHelper's login and VIP state
 * following the shared signed-in account, and the prompt's not-remind command saving its choice to
 * the settings file. Each test changes static state and restores it in a finally block. The
 * SettingConfig collection keeps xUnit from running these tests alongside the other settings
 * tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Torlavex.AppBase;
using Torlavex.Models.App;
using TorlaVex.AccountPay;
using TorlaVex.AccountPay.ViewModel;
using TorlaVex.Config;
using Xunit;

namespace Enterprise.Tests
{
    // The goods window view models (VipProductsViewModel, UninstallRetentionVm, ...) and
    // AccountHelper.InitDataSource name WPF types (the goods Window, ImageSource, the views), so
    // they don't load under Mono; PayHelper and the prompt's view model do.
    // SettingConfig and the signed-in account are static: shared with the other settings tests.
    [Collection("SettingConfig")]
    public class AccountPayTests
    {
        [Fact]
        public async Task IsVipOnlyForASignedInUserMarkedPaid()
        {
            var account = AppManager.Current.Account;
            var pay = PayHelper.Instance;
            var raised = new List<string>();
            // Records each property name PayHelper raises, so the test checks that bindings are
            // notified, not only that the getters change.
            pay.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            try
            {
                Assert.False(pay.IsLogin);
                Assert.False(pay.IsVip);

                // A signed-in user whose IsVip is left unset counts as logged in but not VIP.
                account.SetSignedInUser(new User { NickName = "unpaid" });
                Assert.True(pay.IsLogin);
                Assert.False(pay.IsVip);
                Assert.Contains(nameof(PayHelper.IsLogin), raised);

                raised.Clear();
                account.SetSignedInUser(new User { NickName = "paid", IsVip = true });
                Assert.True(pay.IsVip);
                Assert.Contains(nameof(PayHelper.IsVip), raised);
            }
            finally
            {
                // Logging out in finally restores the shared account even when an assert fails.
                // The check after it shows that IsVip turns false on logout.
                await account.LogoutAsync();
            }
            Assert.False(pay.IsVip);
        }

        [Fact]
        public void NotRemindKeepsTheVipPromptOffBetweenRuns()
        {
            var oldPath = SettingConfig.FilePath;
            // A new folder under temp means no saved choice exists yet, so CopyViewNotRemind
            // starts false.
            SettingConfig.FilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "settings.ini");
            try
            {
                Assert.False(SettingConfig.CopyViewNotRemind);
                var closed = false;
                var vm = new PopUpPromptViewModel { CloseAction = () => closed = true };

                // Executing the command must close the prompt and leave Result false. It must also
                // write CopyViewNotRemind=True to the file, so the choice lasts between runs.
                vm.NotRemindCommand.Execute(null);

                Assert.True(closed);
                Assert.False(vm.Result);
                Assert.Contains("CopyViewNotRemind=True", File.ReadAllText(SettingConfig.FilePath));
                Assert.True(SettingConfig.CopyViewNotRemind);
            }
            finally
            {
                // Removes the whole temp folder, then puts back the shared path for the other
                // settings tests.
                Directory.Delete(Path.GetDirectoryName(SettingConfig.FilePath), true);
                SettingConfig.FilePath = oldPath;
            }
        }
    }
}
