/*
 * Backs the VIP purchase window. It loads the membership goods for the package channel, names and
 * prices them, orders them by price, selects the most expensive, and creates a QR-code payment
 * order for the selected goods. The constructor also starts the shared static countdown timer,
 * fills a fixed comment list, and starts a background loop that rewrites VipBuyText every three
 * seconds. CanOpen returns false for permanent VIP users.
 */
using GalaSoft.MvvmLight.Command;
using Torlavex.AppBase;
using Torlavex.AppBase.Pay;
using Torlavex.Models.App;
using Torlavex.UI.Mvvm;
using TorlaVex.AccountPay.Model;
using TorlaVex.AccountPay.Windows;
using TorlaVex.Config;
using TorlaVex.Tool.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TorlaVex.AccountPay.ViewModel;

/// <summary>
///     购买会员界面的界面数据
/// </summary>
public class VipProductsViewModel : GoodsWindowVm
{
    public VipProductsViewModel()
    {
        // The handler is private and is never removed in this class, so the static timer keeps
        // updating this instance's countdown.
        _dispatcherTimer.Tick += DispatcherTimer_Tick;
        _dispatcherTimer.Start();
        CreateComment();
        // ChangeVipBuyText returns at once; its loop runs on the thread pool.
        ChangeVipBuyText();
    }
    public override string WindowName => "VIP界面";
    public override bool CanOpen
    {
        get
        {
            return !AppManager.Current.Account.User.IsPermanentVip;
        }
    }
    /// <summary>
    /// 根据渠道返回价格方案代码
    /// </summary>
    /// <returns></returns>
    protected string[] GetItemPriceById()
    {
        // Returns three goods ids chosen by AccountConfig.PackageChannel. For Yozo, Huijia01 and
        // Official, the A/B test value picks the set: "a" gets the first set and any other value
        // gets the second. Unlisted channels get the default set.
        switch (AccountConfig.PackageChannel)
        {
            case PublishPlatform.Zjsfy:
                return new[] { "01308", "01309", "01310" };
            case PublishPlatform.Wps://WPS
                return new[] { "0998", "0999", "01000" };
            case PublishPlatform.Official3:
                return new[] { "01862", "01863", "01864" };
            case PublishPlatform.Slogin:
                return new[] { "0993", "0994", "0995" };
            case PublishPlatform.CacLogin:
                return new[] { "01119", "01120", "01121" };
            case PublishPlatform.Aigc:
                return new[] { "01325", "01323", "01326" };
            case PublishPlatform.Yozo:
                // Equals is called on the test value itself, so a null value throws here.
                if (ABTestManager.ABTestAccountHelper.NewPriceTest20251217.Equals("a"))
                {
                    return new[] { "01255", "01256", "01257" };
                }
                else
                {
                    return new[] { "01797", "01798", "01799" };
                } 
            case PublishPlatform.Huijia01:
                if (ABTestManager.ABTestAccountHelper.NewPriceTest20251217.Equals("a"))
                {
                    return new[] { "01739", "01740", "01741" };
                }
                else
                {
                    return new[] { "01821", "01820", "01819" };
                }
            case PublishPlatform.Official:
                if (ABTestManager.ABTestAccountHelper.NewPriceTest20251217.Equals("a"))
                {
                    return new[] { "01562", "01564", "01561" };
                }
                else
                {
                    return new[] { "01816", "01817", "01818" };
                }
                
            case PublishPlatform.HuaweiStore:
                return new[] { "02661", "02662", "02663" };

            default:
                return new[] { "0826", "0828", "0829" };
        }
    }

    #region 界面属性

    /// <summary>
    /// Filled by CreateComment in the constructor.
    /// </summary>
    public ObservableCollection<CommentModel> CommentItems { get; set; } = new ObservableCollection<CommentModel>();

    /// <summary>
    /// A number, set to 80 by UpdateGoods when a Forever goods is present; nothing else in this
    /// class changes it.
    /// </summary>
    public double IsForeverDiscount { get => _isForeverDiscount; set => this.SetValue(ref _isForeverDiscount, value); }
    private double _isForeverDiscount = 0.0; 
    public string VipBuyText { get { return _vipBuyText; } set { this.SetValue(ref _vipBuyText, value); } }
    private string _vipBuyText;

    public void ChangeVipBuyText()
    {
        // The loop has no exit condition, so it keeps setting VipBuyText from a thread-pool thread
        // for the life of the process.
        Task.Run(async () =>
        {
            List<string> tel_first = new List<string> { "150", "152", "155", "156", "157", "158", "159", "170", "176", "177", "178", "182", "183", "184", "187", "188", "133", "153", "180", "181", "189", "134", "135", "136", "137", "138" };
            Random rd2;
            Random rd1;
            //不断循环获取
            while (true)
            {
                rd2 = new Random();
                rd1 = new Random();
                // Next(0, 25) returns 0 to 24, choosing among the first 25 of the 26 prefixes.
                // Next(0, 9999) returns 0 to 9998 without zero padding, so 47 gives "150****47".
                VipBuyText = $"{tel_first[rd2.Next(0, 25)]}****{rd1.Next(0, 9999).ToString()}购买了永久会员";
                await Task.Delay(3000);//每隔3s发送一次随机数
            }
        });
    }

    #endregion

    protected override async Task LoadGoodsAsync()
    {
        IsGoodsLoading = true;
        try
        {
            // UpdateGoods changes the returned objects in place before sorting, so the names and
            // prices it sets are on the same instances that go into GoodsCollection.
            var goods = await AppManager.Current.Payment.GetGoodsByIdsAsync(GetItemPriceById());
            UpdateGoods(goods);
            // Descending price order puts the most expensive first, and that one is selected. For
            // example, prices 99, 199 and 29.9 become 199, 99, 29.9, with 199 selected.
            goods = goods.OrderByDescending(p => p.Price).ToArray();
            GoodsCollection.Clear();
            foreach (var item in goods) GoodsCollection.Add(item);
            SelectedGoods = GoodsCollection.FirstOrDefault();
        }
        catch
        {
            ShowDemoGoods();
        }

        IsGoodsLoading = false;
    }

    protected override async Task LoadQrcodeAsync()
    {
        // An order is created only for a logged-in user in QR-code pay mode with a selected goods
        // that has an id; otherwise the current QR image is left as it is.
        if (AppManager.Current.Account.IsLogin && IsQrcodePayMode && !string.IsNullOrWhiteSpace(SelectedGoods?.Id))
        {
            IsQrcodeLoading = true;
            QrcodeError = false;
            try
            {
                // SelectedPayTypeInfo is not null-checked, so a missing pay type throws and is
                // handled like any other order failure.
                var order = new OrderInfo
                {
                    GoodsId = SelectedGoods.Id,
                    PayType = SelectedPayTypeInfo.PayType,
                    Source = Source,
                    Price = SelectedGoods.Price,
                };
                // For Huijia01 the selected pay type is overridden: Wps2019 accounts use
                // PayType.Wps and every other account type uses Wxpay.
                if (AccountConfig.PackageChannel == PublishPlatform.Huijia01)
                {
                    if (AppManager.Current.Account.User.AccountType == AccountType.Wps2019)
                    {
                        order.PayType = PayType.Wps;
                    }
                    else
                    {
                        order.PayType = PayType.Wxpay;
                    }
                }

                var or = await AppManager.Current.Payment.CreateQrcodeOrderAsync(order, Window);
                QrcodeImage = or.QrcodeImage;
            }
            catch
            {
                // On failure the previous image is cleared and QrcodeError is set; IsQrcodeLoading
                // is reset after either path.
                QrcodeImage = null;
                QrcodeError = true;
            }

            IsQrcodeLoading = false;
        }
    }

    /// <summary>
    /// 处理会员类型价格设置
    /// </summary>
    /// <param name="goodsInfos"></param>
    protected virtual void UpdateGoods(GoodsInfo[] goodsInfos)
    {
        // Sets a display name and per-day text for each known VipType and leaves other types
        // unchanged. Year, Season and Month divide the price by 365, 90 and 30 and format to two
        // decimals. For example, 99 for a year gives 0.27.
        foreach (var goods in goodsInfos)
        {
            switch (goods.VipType)
            {
                case VipType.Forever://终身
                    // Forever shows an original price 80 above the paid price and is marked
                    // recommended; its per-day text is a fixed string, not computed.
                    goods.OrgPrice = goods.Price + 80;
                    IsForeverDiscount = 80;
                    goods.Desc1 = "低至￥0.01/天";
                    goods.Name = "永久";
                    goods.Recommended = true;
                    break;
                case VipType.Year://一年
                    goods.Desc1 = "低至￥" + (goods.Price / 365).ToString("F2") + "/天";
                    goods.Name = "一年";
                    break;
                case VipType.Month://月度会员
                    goods.Desc1 = "低至￥" + (goods.Price / 30).ToString("F2") + "/天";
                    goods.Name = "月度会员";
                    break;
                case VipType.Season://三个月
                    goods.Desc1 = "低至￥" + (goods.Price / 90).ToString("F2") + "/天";
                    goods.Name = "三个月";
                    break;
            }
        }
    }

    #region 倒计时

    /// <summary>
    /// A separate static timer from UninstallRetentionVm's, shared by every instance of this class.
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

    private void DispatcherTimer_Tick(object sender, EventArgs e)
    {
        CaculateTime();
    }

    /// <summary>
    /// 倒计时
    /// </summary>
    private void CaculateTime()
    {
        // The span to 23:59:59 today is under one day, so the first branch shows hours, minutes,
        // seconds and three-digit milliseconds. For example, 08:00:00.000 gives 15, 59, 59, 000.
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
    #region 评论
    /// <summary>
    /// 生成评论列表
    /// </summary>
    public void CreateComment()
    {
        // Three fixed entries that all use the same two avatar images from the assembly's pack
        // resources; each call to CreateComment appends another three.
        CommentItems.Add(
            new CommentModel
            {
                Question = "除了Caj还支持其他格式吗？",
                Answer = "不只是CAJ，还包括PDF,OFD,CAD等格式，可以多种格式相互转换，非常好用。",
                QuestionImage = ImageSourceHelper.GetBitImageSource(@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/VipProduct/头像39@2x.png"),
                AnswerImage = ImageSourceHelper.GetBitImageSource(@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/VipProduct/头像42@2x.png")
            });

        CommentItems.Add(
            new CommentModel
            {
                Question = "这个永久会员是付完钱可以一直使用吗？",
                Answer = "是呀，我都用好几年了，而且可以在多台电脑上用，我公司电脑上装一个家里装一个哈哈哈",
                QuestionImage = ImageSourceHelper.GetBitImageSource(@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/VipProduct/头像39@2x.png"),
                AnswerImage = ImageSourceHelper.GetBitImageSource(@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/VipProduct/头像42@2x.png")
            });

        CommentItems.Add(
             new CommentModel
             {
                 Question = "购买后有新功能需要额外付费吗？",
                 Answer = "我买了之后功能一直在更新，也不需要额外收费，会员可以一直享受新功能的。",
                 QuestionImage = ImageSourceHelper.GetBitImageSource(@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/VipProduct/头像39@2x.png"),
                 AnswerImage = ImageSourceHelper.GetBitImageSource(@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/VipProduct/头像42@2x.png")
             });
    }
    #endregion
}
