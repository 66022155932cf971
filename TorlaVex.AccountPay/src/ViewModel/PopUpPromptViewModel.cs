using System;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Tools.Extension;
using TorlaVex.Config;

namespace TorlaVex.AccountPay.ViewModel
{
    /// <summary>
    /// VIP 限制提示弹窗: open VIP, don't remind again, or close. Result is true when the user went on
    /// to open VIP.
    /// </summary>
    public class PopUpPromptViewModel : ViewModelBase, IDialogResultable<bool>
    {
        #region 字段
        private string _vipReason;
        #endregion

        #region 属性
        public string VipReason { get => _vipReason; set => Set(ref _vipReason, value); }

        public string OpenVipSource { get; set; }

        public string OwnerWindow { get; set; } = "Main";

        public bool Result { get; set; }

        public Action CloseAction { get; set; }

        public RelayCommand OpenVipCommand { get; }

        public RelayCommand NotRemindCommand { get; }

        public RelayCommand CloseCommand { get; }
        #endregion

        #region 方法
        /// <summary>
        /// Closes the prompt before the purchase window opens, so the two are not shown at once.
        /// </summary>
        private void OpenVip()
        {
            Result = true;
            CloseAction?.Invoke();
            PayHelper.Instance.ShowVipView(OpenVipSource, "Vip限制窗", OwnerWindow);
        }

        private void NotRemind()
        {
            SettingConfig.CopyViewNotRemind = true;
            CloseAction?.Invoke();
        }

        private void Close()
        {
            CloseAction?.Invoke();
        }
        #endregion

        #region 构造方法
        public PopUpPromptViewModel()
        {
            OpenVipCommand = new RelayCommand(OpenVip);
            NotRemindCommand = new RelayCommand(NotRemind);
            CloseCommand = new RelayCommand(Close);
        }
        #endregion
    }
}
