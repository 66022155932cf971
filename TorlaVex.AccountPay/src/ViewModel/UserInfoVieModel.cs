/*
 * Backs the user-info dialog. Its display properties compute text and icon visibility from the
 * current AppManager account each time they are read. Its commands log out, refresh the user, open
 * the VIP window, or close the dialog through the host-supplied CloseAction. Setting a property
 * stores nothing the getter reads; it only raises PropertyChanged so bindings re-read the live
 * account state.
 */
using System;
using CamoryUI;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Tools.Extension;
using TorlaVex.Config;
using Torlavex.AppBase;
using System.Windows;

namespace TorlaVex.AccountPay.ViewModel;

/// <summary>
///     用户信息的界面数据
/// </summary>
public class UserInfoVieModel : ViewModelBase, IDialogResultable<bool>
{

    #region IDialogUI

    public bool Result { get; set; }

    public Action CloseAction { get; set; }

    #endregion
    public RelayCommand OpenVipCommand { get; set; }
    public RelayCommand CloseCommand { get; set; }
    public RelayCommand RefreshCommand { get; set; }
    public RelayCommand LoginOutCommand { get; set; }
    #region 界面属性

    private string _vipTip;

    public string VipTip
    {
        get
        {
            // The permanent check takes precedence over IsVip, so a permanent member gets the
            // no-expiration text.
            if (AppManager.Current.Account.User.IsPermanentVip)
            {
                return CUI.GetLang("NoExpiration");
            }
            else if (AppManager.Current.Account.User.IsVip)
            {
                // VipExpiredTime.Value throws if a VIP user has no expiry time.
                TimeSpan ts =
                   AppManager.Current.Account.User.VipExpiredTime.Value - DateTime.Now;
                // The cast truncates toward zero. For example, 2 days 20 hours left gives 2, and
                // less than one day left gives 0.
                int dayCount = (int)ts.TotalDays;
                return CUI.GetLang("Membersand") + dayCount + CUI.GetLang("dayswillitexpire");
            }
            else
            {
                return CUI.GetLang("ClicktoactivateVIP");
            }
        }
        set
        {
            _vipTip = value;
            RaisePropertyChanged("VipTip");
        }
    }

    private string _renewVip;

    public string RenewVip
    {
        get
        {
            if (AppManager.Current.Account.User.IsPermanentVip)
            {
                return CUI.GetLang("PermanentMember");
            }
            else if (AppManager.Current.Account.User.IsVip)
            {
                return CUI.GetLang("RenewalOfMembership");
            }
            else
            {
                return CUI.GetLang("ActivateMembership");
            }
        }
        set
        {
            _renewVip = value;
            RaisePropertyChanged("RenewVip");
        }
    }
    private Visibility _headImgVipIcon;

    public Visibility HeadImgVipIcon
    {
        get
        {
            if (AppManager.Current.Account.User.IsVip)
            {
                return Visibility.Visible;
            }
            else
                return Visibility.Collapsed;
        }
        set
        {
            RaisePropertyChanged("HeadImgVipIcon");
        }
    }
    #endregion
    public UserInfoVieModel()
    {
        OpenVipCommand = new RelayCommand(OpenVip);
        CloseCommand = new RelayCommand(Close);
        RefreshCommand = new RelayCommand(Refresh);
        LoginOutCommand = new RelayCommand(LoginOut);
    }
    private void LoginOut()
    {
        // The logout call is not awaited, so the dialog closes without waiting for logout to
        // finish.
        AppManager.Current.Account.LogoutAsync();
        CloseAction?.Invoke();
    }
    private void Refresh()
    {
        // Nothing here raises PropertyChanged after the update, so the computed texts change only
        // when a binding reads them again.
        AppManager.Current.Account.UpdateUserAsync();
    }
    private void Close()
    {
        CloseAction?.Invoke();
    }
    private void OpenVip()
    {
        // This dialog closes first, and then PayHelper is asked to show the VIP window.
        CloseAction?.Invoke();
        PayHelper.Instance.ShowVipView("个人中心", "个人中心", "Main");
    }
}
