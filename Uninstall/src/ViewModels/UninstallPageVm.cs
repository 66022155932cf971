/*
 * Base view model for the uninstall wizard pages. Its commands delegate to the shared
 * UninstallProgressVm singleton to start the uninstall, move between the registered pages, or
 * exit. Page models such as GetDiscountsPageVm override the virtual actions to change what a bound
 * command does.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using CamoryUI;
using HandyControl.Controls;
using HandyControl.Interactivity;
using HandyControl.Tools.Extension;
using Uninstall.Configs;
using Uninstall.Pages;
using Uninstall.Utils;

namespace Uninstall.ViewModels
{
    public class UninstallPageVm : UIVm
    {
        /// <summary>
        /// Backing field for IsClosePush, which raises change notification through SetValue.
        /// </summary>
        private bool _isClosePush;

        /// <summary>
        /// Each command wraps a virtual method, so an override in a derived page model is what the
        /// command runs.
        /// </summary>
        public ICommand UninstallCommand => EnsureCommand(Uninstall);
        public ICommand NextCommand => EnsureCommand(this.Next);

        public ICommand PreviousCommand => EnsureCommand(this.Previous);

        public ICommand DonotUninstallCommand => EnsureCommand(this.DonotUninstall);

        public ICommand CompleteCommand => EnsureCommand(this.Complete);

        public bool IsClosePush
        {
            get { return _isClosePush; }
            set { SetValue(ref _isClosePush, value); }
        }

        public virtual void Uninstall()
        {
            UninstallProgressVm.Instance.Uninstall();
        }

        private async Task<bool> ShowConfigMsgToastAsync()
        {

            // Opens the reason dialog in the host registered under the "MainWindow" token and
            // awaits the bool Result that UninstallInfomatVM sets.
            var result = await HandyControl.Controls.Dialog.Show<UninstallInform>("MainWindow").Initialize<UninstallInfomatVM>(v =>
            {

            }).GetResultAsync<bool>();


            // Only a confirmed dialog starts the uninstall; the same bool is returned to the
            // caller.
            if (result)
            {
                UninstallProgressVm.Instance.Uninstall();
            }



            return result;
        }
        public virtual void Next()
        {
            UninstallProgressVm.Instance.NextPage();
        }

        public virtual void Previous()
        {
            UninstallProgressVm.Instance.PreviousPage();
        }

        /// <summary>
        /// Declining and finishing both end in the same Exit call.
        /// </summary>
        public virtual void DonotUninstall()
        {
            UninstallProgressVm.Instance.Exit();
        }

        public virtual void Complete()
        {
            UninstallProgressVm.Instance.Exit();
        }

        private void StartApp()
        {
            // The exe is looked up beside the running program's base directory, not in the
            // installed app's folder.
            string startName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PictureViewer.exe");

            ProcessStartInfo startInfo = new ProcessStartInfo
            {
                FileName = startName,
                Arguments = "",
                UseShellExecute = true,
                CreateNoWindow = true,  // 隐藏窗口
            };

            try
            {
                // Disposing the Process object releases only the handle; the started program keeps
                // running and is not waited for.
                using (Process process = new Process())
                {
                    process.StartInfo = startInfo;
                    process.Start();
                }
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // 可能是操作被工作人员拒绝（例如，拒绝UAC提示）
            }
            catch (Exception)
            {
                // 其他类型的错误
            }
        }
    }
}
