// Stand-in for the Torlavex SDK's goods window view model: the plans, the selected plan, the pay
// type and its QR code. Goods that can't be fetched give way to demo goods, which have no id and so
// can't be ordered.
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using Torlavex.Models.App;
using Torlavex.UI.Mvvm;

namespace Torlavex.AppBase.Pay
{
    public abstract class GoodsWindowVm : BindableBase
    {
        #region 字段
        private GoodsInfo _selectedGoods;

        private PayTypeInfo _selectedPayTypeInfo;

        private bool _isGoodsLoading;

        private bool _isQrcodePayMode = true;

        private bool _isQrcodeLoading;

        private bool _qrcodeError;

        private ImageSource _qrcodeImage;
        #endregion

        #region 属性
        public virtual string WindowName => GetType().Name;

        public virtual bool CanOpen => true;

        public Window Window { get; set; }

        /// <summary>
        /// Where the window was opened from; sent with the order.
        /// </summary>
        public string Source { get; set; }

        /// <summary>
        /// Set when an order of this window is paid; never here, as no order can be created.
        /// </summary>
        public bool PaySuccess { get; protected set; }

        public ObservableCollection<GoodsInfo> GoodsCollection { get; } = new ObservableCollection<GoodsInfo>();

        /// <summary>
        /// A new plan needs a new QR code.
        /// </summary>
        public GoodsInfo SelectedGoods
        {
            get => _selectedGoods;
            set
            {
                if (SetValue(ref _selectedGoods, value)) _ = LoadQrcodeAsync();
            }
        }

        public ObservableCollection<PayTypeInfo> PayTypeInfos { get; }

        public PayTypeInfo SelectedPayTypeInfo
        {
            get => _selectedPayTypeInfo;
            set
            {
                if (SetValue(ref _selectedPayTypeInfo, value)) _ = LoadQrcodeAsync();
            }
        }

        public bool IsGoodsLoading { get => _isGoodsLoading; set => SetValue(ref _isGoodsLoading, value); }

        public bool IsQrcodePayMode { get => _isQrcodePayMode; set => SetValue(ref _isQrcodePayMode, value); }

        public bool IsQrcodeLoading { get => _isQrcodeLoading; set => SetValue(ref _isQrcodeLoading, value); }

        public bool QrcodeError { get => _qrcodeError; set => SetValue(ref _qrcodeError, value); }

        public ImageSource QrcodeImage { get => _qrcodeImage; set => SetValue(ref _qrcodeImage, value); }
        #endregion

        #region 方法
        /// <summary>
        /// Loads the goods when the window has loaded; selecting a plan then loads its QR code.
        /// </summary>
        public Task InitializeAsync()
        {
            return LoadGoodsAsync();
        }

        protected virtual async Task LoadGoodsAsync()
        {
            IsGoodsLoading = true;
            try
            {
                var goods = await AppManager.Current.Payment.GetGoodsAsync();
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

        protected virtual async Task LoadQrcodeAsync()
        {
            if (!AppManager.Current.Account.IsLogin || !IsQrcodePayMode || string.IsNullOrWhiteSpace(SelectedGoods?.Id)) return;

            IsQrcodeLoading = true;
            QrcodeError = false;
            try
            {
                var order = await AppManager.Current.Payment.CreateQrcodeOrderAsync(new OrderInfo
                {
                    GoodsId = SelectedGoods.Id,
                    PayType = SelectedPayTypeInfo.PayType,
                    Source = Source,
                    Price = SelectedGoods.Price,
                }, Window);
                QrcodeImage = order.QrcodeImage;
            }
            catch
            {
                QrcodeImage = null;
                QrcodeError = true;
            }
            IsQrcodeLoading = false;
        }

        /// <summary>
        /// Shows only this plan, selected.
        /// </summary>
        protected void SelectGoods(GoodsInfo goods)
        {
            GoodsCollection.Clear();
            GoodsCollection.Add(goods);
            SelectedGoods = goods;
        }

        protected void ShowDemoGoods()
        {
            GoodsCollection.Clear();
            GoodsCollection.Add(new GoodsInfo { Name = "永久", VipType = VipType.Forever, Recommended = true });
            GoodsCollection.Add(new GoodsInfo { Name = "一年", VipType = VipType.Year });
            GoodsCollection.Add(new GoodsInfo { Name = "三个月", VipType = VipType.Season });
            SelectedGoods = GoodsCollection.First();
        }
        #endregion

        #region 构造方法
        protected GoodsWindowVm()
        {
            PayTypeInfos = new ObservableCollection<PayTypeInfo>(AppManager.Current.Payment.QrcodePayTypes);
            _selectedPayTypeInfo = PayTypeInfos.FirstOrDefault();
        }
        #endregion
    }
}
