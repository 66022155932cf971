/*
 * Drives the uninstall-retention offer window. It loads one goods item for the running platform,
 * labels it as a seven-day VIP with an original price and a per-day price, and shows a countdown
 * to the end of today. The countdown runs on a static DispatcherTimer shared by all instances: the
 * constructor subscribes and starts it, and StopCountdown must be called on close to unsubscribe.
 * Exit closes the window and sets PayHelper's GiveUpUninstall flag, while Close only closes it.
 */
using GalaSoft.MvvmLight.Command;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;
using Torlavex.UI.Mvvm;
using TorlaVex.Config;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TorlaVex.AccountPay.ViewModel;

/// <summary>
///     购买会员界面的界面数据
/// </summary>
public class UninstallRetentionVm : GoodsWindowVm
{
    /// <summary>
    /// The timer is static and shared by every instance. Each construction adds a Tick handler,
    /// which StopCountdown removes when the window closes.
    /// </summary>
    public UninstallRetentionVm()
    {
        _dispatcherTimer.Tick += DispatcherTimer_Tick;
        // The 41 ms interval gives about 24 updates a second, enough for the millisecond digits to
        // move smoothly.
        _dispatcherTimer.Start();
        CloseCommand = new RelayCommand(Close);
        ExitCommand = new RelayCommand(Exit);
    }
    public RelayCommand CloseCommand { get; set; }
    public RelayCommand ExitCommand { get; set; }

    private void Close()
    {
        Window?.Close();
    }
    private void Exit()
    {
        Window?.Close();
        // Only Exit sets GiveUpUninstall; leaving through Close does not change the flag.
        PayHelper.Instance.GiveUpUninstall = true;
    }

    protected override async Task LoadGoodsAsync()
    {
        // Design-time instances skip the payment call entirely.
        if (IsInDesignMode) return;
        IsGoodsLoading = true;
        try
        {
            // Only the first returned goods is used. If none come back, goods is null, the next
            // line throws, and the catch shows the demo goods instead.
            var goods = (await AppManager.Current.Payment.GetGoodsByIdsAsync(GetItemPriceById())).FirstOrDefault();
            // The original price is the paid price plus both coupons. For example, Price 19.9 with
            // Coupon 10 and CouponStacking 5 gives 34.9.
            goods!.OrgPrice = goods.Price + Coupon + CouponStacking;
            goods.Name = "7天VIP";
            // Math.Round on a decimal rounds half to even. For example, 9.9 / 7 = 1.41428… shows
            // as 1.41.
            goods.Desc1 = $"低至￥{Math.Round(goods.Price / 7, 2)}/天";
            SelectGoods(goods);
        }
        catch
        {
            ShowDemoGoods();
        }
        finally
        {
            IsGoodsLoading = false;
        }
    }
    /// <summary>
    /// 根据渠道返回价格方案代码
    /// </summary>
    /// <returns></returns>
    private string[] GetItemPriceById()
    {
        // Switches on AppManager's platform, whereas the VIP window uses
        // AccountConfig.PackageChannel. Official and any unlisted platform share the same single
        // empty id.
        switch (AppManager.Current.AppInfo.Platform)
        {
            //默认渠道
            case PublishPlatform.Official:
                return new[] { "" };
            case PublishPlatform.Test:
                return new[] { "02374" };
            case PublishPlatform.Official2://专属2
                return new[] { "02372" };
            case PublishPlatform.Official3://专属3
                return new[] { "02371" };
            case PublishPlatform.Official4://专属4
                return new[] { "02369" };
            case PublishPlatform.Burei01:
                return new[] { "02370" };
            case PublishPlatform.Huijia01:
                return new[] { "02368" };
            case PublishPlatform.Wps://Wps
                return new[] { "02353" };
            case PublishPlatform.Slogin:
                return new[] { "02352" };
            case PublishPlatform.Yozo:
                return new[] { "02373" };
            case PublishPlatform.Zjsfy:
                return new[] { "02375" };
            case PublishPlatform.HuaweiStore://华为应用市场
                return new[] { "02666" };
            default:
                return new[] { "" };
        }
    }
    /// <summary>
    /// Both coupon values are read only in LoadGoodsAsync, so changing them later affects the
    /// original price only on the next load.
    /// </summary>
    public int Coupon
    {
        get => _coupon;
        set => this.SetValue(ref _coupon, value);
    }

    public decimal CouponStacking
    {
        get => _couponStacking;
        set => this.SetValue(ref _couponStacking, value);
    }
    private int _coupon = 0;
    private decimal _couponStacking = 0;
    #region 倒计时

    /// <summary>
    /// The timer is static, so one instance serves every view model of this class; each subscribed
    /// instance recalculates on every tick.
    /// </summary>
    private static readonly DispatcherTimer _dispatcherTimer = new(DispatcherPriority.Render)
    {
        Interval = TimeSpan.FromMilliseconds(41)
    };


    private string _firstNum = "0";

    public string FirstNum
    {
        get { return _firstNum; }
        set
        {
            this.SetValue(ref _firstNum, value);
        }
    }

    private string _secondNum = "0";

    public string SecondNum
    {
        get { return _secondNum; }
        set
        {
            this.SetValue(ref _secondNum, value);
        }
    }

    private string _thirdNum = "0";

    public string ThirdNum
    {
        get { return _thirdNum; }
        set
        {
            this.SetValue(ref _thirdNum, value);
        }
    }

    private string _fourthNum = "0";

    public string FourthNum
    {
        get { return _fourthNum; }
        set
        {
            this.SetValue(ref _fourthNum, value);
        }
    }

    /// <summary>
    /// The window calls this when it closes, so the timer lets go of this view model; the offer is
    /// modal, so no other one is counting down then.
    /// </summary>
    public void StopCountdown()
    {
        _dispatcherTimer.Tick -= DispatcherTimer_Tick;
        _dispatcherTimer.Stop();
    }

    private void DispatcherTimer_Tick(object sender, EventArgs e)
    {
        CaculateTime();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void CaculateTime()
    {
        // The span to 23:59:59 today is always under one day, so days is 0 and the first branch
        // runs. For example, at 22:15:30.250 it shows 01, 44, 28, 750.
        DateTime endDate = DateTime.Today.Add(new TimeSpan(23, 59, 59));
        DateTime beginDate = DateTime.Now;
        TimeSpan span = endDate - beginDate;

        int days = span.Days;
        int hours = span.Hours;
        int minutes = span.Minutes;
        int secondes = span.Seconds;
        int milliseconds = span.Milliseconds;
        if (days < 2)
        {
            hours += days * 24;

            FirstNum = $"{hours:D2}";
            SecondNum = $"{minutes:D2}";
            ThirdNum = $"{secondes:D2}";
            FourthNum = $"{milliseconds:D3}";
        }
        else
        {
            FirstNum = $"{days:D2}";
            SecondNum = $"{hours:D2}";
            ThirdNum = $"{minutes:D2}";
            FourthNum = $"{secondes:D2}";
        }
    }

    #endregion
}
